using System;
using System.IO;
using System.Linq;
using QuaroRio;
using QuaroRio.Application;
using QuaroRio.Platform;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install: no stored values, a fixed seed, 0.02 s frames, unpaid,
/// and the printed lines kept.
/// </summary>
public abstract class SceneTest
{
    protected Scene scene;
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Time.deltaTime = 0.02f;
        Purchases.paid = false;
        Console.SetOut(output);
    }

    protected Controller controller
    {
        get { return scene.controller; }
    }

    // The level's own finish line, if it has one, comes after the default and replaces it.
    protected void Launch(params string[] level)
    {
        scene = new Scene(new[] { "finish 0 0.35 60" }.Concat(level));
    }

    // A promotion was shown a moment ago, so the launch goes straight to the menu.
    protected void LaunchToMenu(params string[] level)
    {
        Storage.SetInt("promotion.time", Times.Now());
        Launch(level);
    }

    protected void LaunchToGame(params string[] level)
    {
        LaunchToMenu(level);
        Do("tap menu.OnStart", "tap prepare.Hide", "wait 0.2");
        Assert.Equal(Controller.State.GAME, controller.state);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            scene.Command(command);
        }
    }

    protected void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Time.deltaTime)
        {
            PlayerLoop.Run(Time.deltaTime);
        }
        Assert.True(done());
    }

    protected static float Z(Node node)
    {
        return Node_Position.GetPositionZ(node);
    }

    protected T Find<T>(string name)
    {
        return (T)scene.objects[name];
    }
}
