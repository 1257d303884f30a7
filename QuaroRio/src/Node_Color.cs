/*
 * Sets and reads a node's colour through whichever of MeshRenderer, SpriteRenderer or TextMesh it
 * finds first, in that order, on the node's own GameObject; child objects are not touched. The
 * string overload parses hex through ToColor.
 */
using UnityEngine;

namespace QuaroRio
{
    /// <summary>
    /// Colours the node's own renderer: its mesh materials, else its sprite, else its text mesh.
    /// </summary>
    public static class Node_Color
    {
        public static void SetColor(Node node, Color color)
        {
            MeshRenderer mesh = node.GetComponent<MeshRenderer>();
            SpriteRenderer sprite = node.GetComponent<SpriteRenderer>();
            TextMesh text = node.GetComponent<TextMesh>();
            if (mesh)
            {
                // Every material of the mesh gets the same colour.
                foreach (Material material in mesh.materials)
                {
                    Material_Color.SetColor(material, color);
                }
            }
            else if (sprite)
            {
                sprite.color = color;
            }
            else if (text)
            {
                text.color = color;
            }
        }

        public static void SetColor(Node node, string color)
        {
            SetColor(node, color.ToColor());
        }

        public static Color GetColor(Node node)
        {
            MeshRenderer mesh = node.GetComponent<MeshRenderer>();
            SpriteRenderer sprite = node.GetComponent<SpriteRenderer>();
            TextMesh text = node.GetComponent<TextMesh>();
            if (mesh)
            {
                // Reads only the first material, while SetColor writes all of them.
                return mesh.material.color;
            }
            if (sprite)
            {
                return sprite.color;
            }
            // A node with none of the three renderers reads as opaque white, so a Fade on it
            // starts from alpha 1.
            return text ? text.color : Color.white;
        }
    }
}
