// Stand-in for the DG.Tweening tween library (not on NuGet): how a loop restarts; every tween reads its start again on each loop.
namespace DG.Tweening
{
    public enum LoopType { Restart, Incremental }
}
