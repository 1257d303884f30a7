using System.Reflection;
using DG.Tweening;
using QuaroRio;
using QuaroRio.Audio;
using UnityEngine;
using Xunit;

public class FrameworkTests : SceneTest
{
    public FrameworkTests()
    {
        // This runs after the SceneTest constructor, because a base constructor always runs first.
        PlayerLoop.Unload();
    }

    private static Node NewNode()
    {
        return new GameObject("node").AddComponent<Node>();
    }

    [Fact]
    public void PoolReusesIdleNodesGrowsWhenFullSwapsOnReleaseAndClears()
    {
        GameObject prefab = new GameObject("prefab");
        prefab.SetActive(false);
        prefab.AddComponent<Node>();
        Pool pool = new GameObject("pool").AddComponent<Pool>();
        // The prefab is set through the private field "reference", so renaming that field breaks
        // this test only when it runs.
        typeof(Pool).GetField("reference", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pool, prefab);

        Node a = pool.Create();
        Node b = pool.Create();
        Node c = pool.Create();
        Assert.True(a.gameObject.activeSelf);
        // Creating from the prefab must leave the prefab itself inactive.
        Assert.False(prefab.activeSelf);

        // Before release the slots are a, b, c at 0, 1, 2. Releasing a moves the last live node c
        // into its slot, giving c, b, a, so the 2 live nodes stay packed at the front.
        a.Destroy();
        Assert.False(a.gameObject.activeSelf);
        Assert.Same(c, pool.Element(0));
        Assert.Equal(0, c.states.index);
        Assert.Equal(2, a.states.index);
        Assert.Equal(2, pool.Count());

        // An idle node is reused before the list grows. The next Create finds none idle and adds a
        // fourth.
        Assert.Same(a, pool.Create());
        Assert.Equal(3, pool.GetElements().Count);
        pool.Create();
        Assert.Equal(4, pool.GetElements().Count);

        // Clear deactivates every node but keeps all 4, so the next Create takes slot 0 without
        // growing.
        pool.Clear();
        Assert.Equal(0, pool.Count());
        Assert.All(pool.GetElements(), n => Assert.False(n.states.create || n.gameObject.activeSelf));
        Assert.Same(pool.Element(0), pool.Create());
        Assert.Equal(4, pool.GetElements().Count);
    }

    [Fact]
    public void SequenceWaitsMovesFinishesAndLoopsFromWhereItIs()
    {
        Node node = NewNode();
        int finished = 0;
        // Half a second of delay, then a linear move of 1 over 0.5 s. After 0.26 s of the move, x
        // is 0.26 / 0.5 = 0.52. Each loop starts from the current x, so the second pass ends at 2
        // after another 1 s.
        node.Sequence(node.Delay(0.5), node.MoveBy(0.5, 1, 0), node.Finish(() => finished++), node.Loops());

        PlayerLoop.Run(0.5f);
        Assert.Equal(0, node.transform.localPosition.x, 3);
        PlayerLoop.Run(0.26f);
        Assert.Equal(0.52f, node.transform.localPosition.x, 3);
        PlayerLoop.Run(0.24f);
        Assert.Equal(1, node.transform.localPosition.x, 3);
        Assert.Equal(1, finished);
        PlayerLoop.Run(1);
        Assert.Equal(2, node.transform.localPosition.x, 3);
        Assert.Equal(2, finished);
    }

    [Fact]
    public void StopTweensAndPauseActOnlyOnTheirTarget()
    {
        Node paused = NewNode();
        Node stopped = NewNode();
        paused.Sequence(paused.Scale(1, 2));
        // Spawn runs the move and the rotation together.
        stopped.Spawn(stopped.MoveBy(1, 1, 0), stopped.RotateBy(1, 0, 90, 0));

        Node_Pause.Pause(paused);
        PlayerLoop.Run(0.5f);
        // The paused node's scale stays at 1, while the other node still moves.
        Assert.Equal(1, paused.GetScaleX(), 3);
        Assert.Equal(0.5f, stopped.transform.localPosition.x, 3);

        Node_Pause.Resume(paused);
        stopped.StopTweens();
        PlayerLoop.Run(0.5f);
        // Resuming continues the 1 s tween from where it stopped: 0.5 s more gives 1.5. The
        // stopped node keeps x = 0.5 and a 45° turn, whose forward x is sin 45° ≈ 0.707.
        Assert.Equal(1.5f, paused.GetScaleX(), 3);
        Assert.Equal(0.5f, stopped.transform.localPosition.x, 3);
        Assert.Equal(0.707f, (stopped.transform.rotation * new Vector3(0, 0, 1)).x, 3);
    }

    [Fact]
    public void HoursElapsedCountsAMissingKeyAsLongAgo()
    {
        // A missing key counts as elapsed. 23 hours is too few, and exactly 24 hours is enough.
        Assert.True(Times.HoursElapsedSince("promotion.time", 24));
        Storage.SetInt("promotion.time", Times.Now() - 23 * 3600);
        Assert.False(Times.HoursElapsedSince("promotion.time", 24));
        Storage.SetInt("promotion.time", Times.Now() - 24 * 3600);
        Assert.True(Times.HoursElapsedSince("promotion.time", 24));
    }

    [Fact]
    public void SoundPlaysOnlyWhileEnabled()
    {
        AudioSource crack = new GameObject("crack").AddComponent<AudioSource>();
        crack.clip = new AudioClip { name = "crack" };
        Sound.Play(crack);
        Assert.True(crack.isPlaying);

        // Stopping first means isPlaying can only be true again if the disabled Play starts the
        // clip.
        crack.Stop();
        Sound.ChangeState();
        Sound.Play(crack);
        Assert.Equal(Sound.State.DISABLE, Sound.state);
        Assert.False(crack.isPlaying);
    }
}
