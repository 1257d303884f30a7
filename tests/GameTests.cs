using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using QuaroRio;
using QuaroRio.Application;
using QuaroRio.Application.Entities;
using QuaroRio.Application.Level;
using QuaroRio.Application.Screens;
using QuaroRio.Audio;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    private static string Run(string prefs, string level, string commands)
    {
        // Runs the example as its own process with the level file as its argument. PLAYERPREFS
        // names the stored-values file, so two runs with the same file share what was stored.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "example.dll")}\" \"{level}\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        start.Environment["PLAYERPREFS"] = prefs;
        using Process example = Process.Start(start);
        example.StandardInput.Write(commands);
        // Closing input marks the end of the commands.
        example.StandardInput.Close();
        // Reading the whole output before WaitForExit keeps the child from blocking on a full
        // output pipe.
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return output;
    }

    /// <summary>
    /// True if the value moves more than 0.01 from its first reading during the given time. One
    /// second at 0.02 s frames is 50 frames.
    /// </summary>
    private bool Changes(Func<float> read, float seconds = 1)
    {
        float first = read();
        bool changed = false;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            PlayerLoop.Run(Time.deltaTime);
            changed |= Mathf.Abs(read() - first) > 0.01f;
        }
        return changed;
    }

    private Element At(string pool, float z)
    {
        // Picks the first live element within 0.01 of z. First throws if there is none.
        return (Element)scene.pools[pool].GetElements().First(e => e.states.create && Mathf.Abs(Z(e) - z) < 0.01f);
    }

    private static Color PartColor(Element element)
    {
        return element.transform.GetChild(0).GetComponent<MeshRenderer>().material.color;
    }

    [Fact]
    public void FirstLaunchShowsThePromotionAndALaunchWithin24HoursGoesToTheMenu()
    {
        // The prefs file is shared by both runs. GetTempFileName creates it empty, so the first
        // run starts with no stored values.
        string prefs = Path.GetTempFileName();
        string level = Path.GetTempFileName();
        File.WriteAllText(level, "finish 0 0.35 60");

        string[] first = Run(prefs, level, "tap promotion.OnClose\nwait 1.2\n").Split('\n');
        Assert.StartsWith("PROMOTION p=NONE screens=[promotion]", first[0]);
        Assert.StartsWith("MENU p=PROMOTION", first[2]);
        // The second run comes within 24 hours of the promotion shown in the first, so it skips
        // the promotion.
        string second = Run(prefs, level, "");
        Assert.Contains("MENU p=NONE screens=[menu]", second);
        Assert.DoesNotContain("PROMOTION", second);
    }

    [Fact]
    public void PlaysALevelFromLaunchToCompleteAndPreparesTheNextRun()
    {
        Launch("floor 0 0 0", "decoration 1.5 0.5 4", "finish 0 0.35 8");
        Do("tap promotion.OnClose", "wait 1.2", "tap menu.OnStart", "tap prepare.Hide", "wait 0.2");
        Assert.Equal(Controller.State.GAME, controller.state);

        RunUntil(() => controller.state != Controller.State.GAME, 10);
        Assert.Equal(Controller.State.COMPLETE, controller.state);
        // With the finish at 8, the ball stops between 7 and 8.
        Assert.InRange(Z(controller.character), 7, 8);
        Do("wait 0.7");
        Assert.Equal("LEVEL COMPLETED", controller.screens.game.texts.complete.GetComponent<TextMesh>().text);
        Assert.Equal(1, controller.screens.game.texts.complete.GetScaleX(), 1);

        // After 0.7 + 1.4 s the next run is prepared: the ball is back at 0 and the camera 4
        // behind it.
        Do("wait 1.4");
        Assert.Equal(Controller.State.PREPARE, controller.state);
        Assert.False(controller.screens.game.states.create);
        Assert.Equal(0, Z(controller.character), 2);
        Assert.Equal(-4, Z(controller.cameras.main), 2);
    }

    [Fact]
    public void PlayMovesCameraAndBallTogetherAndBuildsAndRecyclesTheLevelAhead()
    {
        LaunchToMenu("floor 0 0 -30", "decoration 1.5 0.5 5", "decoration 1.5 0.5 40");
        Prepare prepare = controller.screens.prepare;
        Do("tap menu.OnStart", "wait 0.1");
        // The tutorial is fully shown 0.1 s after starting.
        Assert.Equal(1, Node_Color.GetColor(prepare.tutorial).a, 2);
        // Hide needs more than 0.06 s and no more than 0.12 s to reach GAME.
        Do("tap prepare.Hide", "wait 0.06");
        Assert.Equal(Controller.State.PREPARE, controller.state);
        Do("wait 0.06");
        Assert.Equal(Controller.State.GAME, controller.state);

        float camera = Z(controller.cameras.main);
        Do("wait 1");
        // Camera and ball each move 2.16 per second, with the ball staying 4 ahead.
        Assert.Equal(camera + 2.16f, Z(controller.cameras.main), 2);
        Assert.Equal(4, Z(controller.character) - Z(controller.cameras.main), 2);
        // Only the decoration at 5 is built so far, not the one at 40.
        Assert.Equal(1, scene.pools["decoration"].Count());
        Assert.Equal(1, scene.pools["floor"].Count());

        // Once the camera is past 10.1, the decoration at 5 and the floor at -30 are recycled and
        // the one at 40 is built.
        RunUntil(() => Z(controller.cameras.main) > 10.1f, 10);
        Assert.Equal(40, Z(scene.pools["decoration"].Element(0)), 2);
        Assert.Equal(1, scene.pools["decoration"].Count());
        Assert.Equal(0, scene.pools["floor"].Count());
        // The progress is measured against the default finish at 60.
        Assert.Equal("23%", controller.counter.displayLevelProgress.text.GetComponent<TextMesh>().text);
        Assert.True(controller.screens.game.song.text.gameObject.activeInHierarchy);
        Assert.Equal("Beat of the Run", controller.screens.game.song.text.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void TheGeneratorGrowsItsPoolReusesRecycledNodesAndClearsThemOnReset()
    {
        LaunchToGame("decoration 1.5 0.5 1", "decoration -1.5 0.5 2", "decoration 1.5 0.5 40");
        Pool pool = scene.pools["decoration"];
        // The nodes at 1 and 2 are built from the start.
        Assert.Equal(2, pool.GetElements().Count);

        RunUntil(() => Z(controller.cameras.main) > 10.1f, 10);
        Assert.Equal(1, pool.Count());
        // The node at 40 reuses a recycled node, so the list stays at 2.
        Assert.Equal(2, pool.GetElements().Count);

        Do("tap controller.ChangeState PREPARE", "wait 0.02");
        Assert.Equal(2, pool.Count());
        // Going back to PREPARE rebuilds the level start, placing the two nodes at 1 and 2 again.
        Assert.Equal(new[] { 1f, 2f }, pool.GetElements().Select(Z).OrderBy(z => z));
    }

    [Fact]
    public void ObstaclesAndGroupsPulseOnTheBeatAlsoWhenTakenAgainFromThePool()
    {
        LaunchToMenu("decoration 1.5 0.5 5", "group 0 1 8 isGroup=true");
        Element decoration = At("decoration", 5);
        DecorationGroup group = (DecorationGroup)At("group", 8);
        Assert.True(Changes(() => decoration.GetScaleY()));
        // A group pulses by turning on y rather than scaling.
        Assert.True(Changes(() => group.transform.localRotation.y));

        Do("tap menu.OnStart", "wait 0.02");
        // Starting the game reuses the same node, and it must still pulse.
        Assert.Same(decoration, At("decoration", 5));
        Assert.True(Changes(() => decoration.GetScaleY()));
        // Switching the action type makes the same group pulse by scale instead.
        group.beatActionType = BeatActionType.SCALEY;
        Assert.True(Changes(() => group.GetScaleY()));
    }

    [Fact]
    public void AnEnemyInThePathLosesAndShattersTheBallAndEachTipShowsOncePerInstall()
    {
        // An enemy (type 1) sits at x 0 right in the ball's path. The fail code "2-5" comes from
        // modeId and partId.
        LaunchToGame("decoration 0 0.5 3 decorationType=1 modeId=2 partId=5");
        Character character = controller.character;
        Game game = controller.screens.game;
        RunUntil(() => controller.state == Controller.State.LOSE, 5);
        Assert.Equal("2-5", controller.counter.fail);
        Assert.True(controller.counter.brokenBall);
        Assert.Equal("LEVEL FAILED", game.texts.complete.GetComponent<TextMesh>().text);
        Vector3 where = character.GetPosition();
        // At the moment of loss the fractured copy is still hidden. It shows, explodes and takes
        // the ball's place within 0.1 s.
        Assert.False(character.fracturedObject.gameObject.activeSelf);

        Do("wait 0.1");
        Assert.True(character.fracturedObject.exploded);
        Assert.Equal(where, character.fracturedObject.transform.position);
        Assert.False(character.gameObject.activeSelf);
        Assert.True(character.audio.crack.isPlaying);
        // The first loss shows the first tip only.
        Assert.True(game.guide.states.create);
        Assert.False(game.guide2.states.create);

        Do("wait 2");
        Assert.Equal(Controller.State.PREPARE, controller.state);
        Assert.True(character.gameObject.activeSelf);
        Assert.False(character.fracturedObject.gameObject.activeSelf);

        // With sound off, the second loss plays no crack, and the first tip does not show again.
        Sound.ChangeState();
        character.audio.crack.Stop();
        Do("tap prepare.Hide", "wait 2");
        Assert.Equal(Controller.State.LOSE, controller.state);
        Assert.False(game.guide.states.create);
        Assert.False(character.audio.crack.isPlaying);

        // The next forced loss shows the second tip. brokenBall is false because the loss was
        // forced and nothing hit the ball.
        Do("wait 2", "tap prepare.Hide", "wait 0.2", "tap controller.ChangeState LOSE");
        Assert.False(controller.counter.brokenBall);
        Assert.True(game.guide2.states.create);
    }

    [Fact]
    public void ReviveTurnsNearObstaclesFriendlyAndPushesTheNearestAway()
    {
        LaunchToGame("decoration 1.5 0.5 1.5 decorationType=1", "decoration 1.5 0.5 3.5 decorationType=1", "decoration 1.5 0.5 9 decorationType=1");
        Element near = At("decoration", 1.5f);
        Element middle = At("decoration", 3.5f);
        Element far = At("decoration", 9);
        Do("tap game.OnRevive");

        // Obstacles at 1.5 and 3.5 turn friendly (layer 8, green), while the one at 9 stays an
        // enemy (layer 9).
        Assert.Equal(8, near.gameObject.layer);
        Assert.Equal(8, middle.transform.GetChild(0).gameObject.layer);
        Assert.Equal(9, far.gameObject.layer);
        Assert.Equal(1, PartColor(middle).g, 2);
        // Only the nearest is pushed, and it moves further along +x, the side it sits on.
        Assert.True(near.components.rigidBody.velocity.x > 0);
        Assert.Equal(Vector3.zero, middle.components.rigidBody.velocity);
    }

    [Fact]
    public void PauseStopsCameraBallTweensAndBeatsAndResumeGoesOn()
    {
        LaunchToGame("decoration 1.5 0.5 5");
        Element decoration = At("decoration", 5);
        Assert.True(Changes(() => decoration.GetScaleY()));
        Do("tap game.OnPause");
        Assert.True(controller.popups.pause.states.create);

        float camera = Z(controller.cameras.main);
        float ball = Z(controller.character);
        // While paused, the beat, the camera and the ball all stay still for 2 s.
        Assert.False(Changes(() => decoration.GetScaleY(), 2));
        Assert.Equal(camera, Z(controller.cameras.main));
        Assert.Equal(ball, Z(controller.character));

        Do("tap controller.Resume", "wait 1");
        Assert.False(controller.popups.pause.states.create);
        // Resuming gives the same 2.16 per second as an unpaused run.
        Assert.Equal(camera + 2.16f, Z(controller.cameras.main), 2);
        Assert.Equal(ball + 2.16f, Z(controller.character), 2);
        Assert.True(Changes(() => decoration.GetScaleY()));
    }

    [Fact]
    public void DecorationTypesSetLayerAndColourAndTypeTwoTakesEitherAtEvenOdds()
    {
        LaunchToMenu(new[] { "decoration 1.5 0.5 2", "decoration -1.5 0.5 2 decorationType=1" }
            .Concat(Enumerable.Repeat("decoration 1.5 0.5 3 decorationType=2", 20)).ToArray());
        // Both first decorations sit at z 2, so At returns the friend and the enemy is taken by
        // its slot.
        Element friend = At("decoration", 2);
        Element enemy = (Element)scene.pools["decoration"].Element(1);

        Assert.Equal(8, friend.transform.GetChild(0).gameObject.layer);
        // Type 0 is friendly: layer 8 on its first child and green 1. Type 1 is an enemy: layer 9
        // and green 0.188.
        Assert.Equal(1, PartColor(friend).g, 2);
        Assert.Equal(9, enemy.gameObject.layer);
        Assert.Equal(0.188f, PartColor(enemy).g, 2);
        // With seed 7, between 5 and 15 of the 20 type-2 decorations turn out enemies.
        Assert.InRange(scene.pools["decoration"].GetElements().Skip(2).Count(e => e.gameObject.layer == 9), 5, 15);
    }

    [Fact]
    public void CoinsBobAndSpin()
    {
        LaunchToMenu("coin 0 1 5");
        Element coin = At("coin", 5);
        Do("wait 0.48");
        // A coin placed at y 1 rises to about 1.3 after 0.48 s and is back near 1 after 0.98 s.
        // Meanwhile it turns, so its forward x reaches 0.72 to 0.8.
        Assert.InRange(coin.transform.position.y, 1.28f, 1.31f);
        Assert.InRange((coin.transform.rotation * new Vector3(0, 0, 1)).x, 0.72f, 0.8f);
        Do("wait 0.5");
        Assert.InRange(coin.transform.position.y, 1, 1.02f);
    }

    [Fact]
    public void AMovingDecorationTurnsAtItsRangeOrPastThreeAndFreezesWhenTheBallHitsIt()
    {
        LaunchToGame("motion 0 0.5 8 velocity=3,0,0 move=0.5,0,0 rotate=0,1,0", "motion 2.9 0.5 9 velocity=3,0,0 move=10,0,0", "motion -1 0.5 10 velocity=-1,0,0 move=10,0,0");
        DecorationMotion patrol = (DecorationMotion)At("motion", 8);
        DecorationMotion edge = (DecorationMotion)At("motion", 9);
        DecorationMotion slow = (DecorationMotion)At("motion", 10);
        float x = slow.GetPosition().x;
        // A single 0.01 s frame moves the speed-1 decoration by 0.01, showing that speed is scaled
        // by frame time. The frame time is reset to 0.02 because the following checks assume it.
        Time.deltaTime = 0.01f;
        PlayerLoop.Run(Time.deltaTime);
        Time.deltaTime = 0.02f;
        Assert.Equal(0.01f, Mathf.Abs(slow.GetPosition().x - x), 4);
        float most = 0, edgeMost = 0;
        for (int frame = 0; frame < 100; frame++)
        {
            PlayerLoop.Run(Time.deltaTime);
            most = System.Math.Max(most, patrol.GetPosition().x);
            edgeMost = System.Math.Max(edgeMost, edge.GetPosition().x);
        }
        // The range of 0.5 may be overshot by one frame at speed 3: 3 × 0.02 = 0.06.
        Assert.InRange(most, 0.5f, 0.56f);
        // Although its range is 10, this one turns once past 3, with the same one-frame overshoot.
        Assert.InRange(edgeMost, 3, 3.06f);

        // The patrol at x 0 sits in the ball's path. Once hit, it stops turning and stops moving.
        RunUntil(() => !patrol.allowRotate, 5);
        Assert.False(Changes(() => patrol.GetPosition().x));
    }

    [Fact]
    public void AGroupFillsItsSlotsOneAfterAnotherByTheShapeRules()
    {
        LaunchToMenu("group 0 1 6 isGroup=true scale=2,2,2", "group 0 1 8 decorationSubIndex=3");
        DecorationGroup grouped = (DecorationGroup)At("group", 6);
        DecorationGroup loose = (DecorationGroup)At("group", 8);
        Pool[] shapes = controller.elements.decorationSkin[0].decorationGroups[2].decorations.ToArray();
        Do("wait 0.02");
        // Slots fill 4 per frame: 4 after one frame and 16 after four.
        Assert.Equal(4, shapes.Sum(pool => pool.Count()));
        Do("wait 0.06");
        Assert.Equal(16, shapes.Sum(pool => pool.Count()));

        // The 8 loose members with decorationSubIndex 3 get no parent and do not pulse.
        Assert.Equal(8, shapes[3].GetElements().Count(e => e.GetParent() == null));
        Assert.False(loose.beat);
        // The grouped node already has 8 children, so its members start at child 8.
        Assert.Equal(8, grouped.transform.childCount - 8);
        Element member = grouped.transform.GetChild(8).GetComponent<Element>();
        // Members take the group's scale of 2 and a mass of 2, while a loose member keeps mass 1.
        Assert.Equal(2, member.GetScaleX());
        Assert.Equal(2, member.components.rigidBody.mass);
        Assert.Equal(1, shapes[3].Element(0).components.rigidBody.mass);

        int before = shapes[1].Count();
        // Rebuilding 5 adds 8 more to the second shape pool within 0.1 s.
        grouped.BuildChildren(5);
        Do("wait 0.1");
        Assert.Equal(before + 8, shapes[1].Count());
    }

    [Fact]
    public void AWheelParticleShowsASpriteFromItsList()
    {
        Launch();
        WheelParticle particle = new GameObject("wheel").AddComponent<WheelParticle>();
        particle.gameObject.AddComponent<SpriteRenderer>();
        particle.sprites = new System.Collections.Generic.List<Sprite> { new Sprite(), new Sprite() };
        particle.SetSprite();
        // The chosen sprite must be one from the list.
        Assert.Contains(particle.GetComponent<SpriteRenderer>().sprite, particle.sprites);
    }
}
