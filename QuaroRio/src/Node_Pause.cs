/*
 * Pauses and resumes the DOTween tweens whose target is the node's transform.
 */
using DG.Tweening;

namespace QuaroRio
{
    public static class Node_Pause
    {
        public static void Pause(Node node)
        {
            node.transform.DOPause();
        }

        public static void Resume(Node node)
        {
            node.transform.DOPlay();
        }
    }
}
