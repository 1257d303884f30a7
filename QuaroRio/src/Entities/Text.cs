/*
 * Sets the string shown by the TextMesh on this GameObject.
 */
using UnityEngine;

namespace QuaroRio.Entities
{
    public class Text : Node
    {
        public void SetText(string text)
        {
            GetComponent<TextMesh>().text = text;
        }
    }
}
