/*
 * Sets a material's main colour; Node_Color calls it once per material.
 */
using UnityEngine;

namespace QuaroRio
{
    public static class Material_Color
    {
        public static void SetColor(Material material, Color color)
        {
            material.color = color;
        }
    }
}
