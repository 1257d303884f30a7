/*
 * Swaps the sprite of the node's SpriteRenderer, which must be present.
 */
using UnityEngine;

namespace QuaroRio
{
    public static class Node_Misc
    {
        public static void SetSprite(Node node, Sprite sprite)
        {
            node.GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }
}
