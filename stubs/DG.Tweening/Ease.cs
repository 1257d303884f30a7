// Stand-in for the DG.Tweening tween library (not on NuGet): the eases the game names.
namespace DG.Tweening
{
    public enum Ease { Linear, InSine, InOutSine, InElastic, OutElastic }
}
