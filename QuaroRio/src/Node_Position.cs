/*
 * Reads and writes a node's world position, either whole or one axis at a time.
 */
using UnityEngine;

namespace QuaroRio
{
    /// <summary>
    /// The node's world position.
    /// </summary>
    public static class Node_Position
    {
        public static void SetPosition(Node node, Vector3 position)
        {
            // Works in world space, unlike Node.SetPosition, which works in local space; on a node
            // with a parent the two differ.
            node.transform.position = position;
        }

        public static void SetPosition(Node node, float x, float y, float z)
        {
            SetPosition(node, new Vector3(x, y, z));
        }

        public static void SetPositionX(Node node, float x)
        {
            // Each single-axis setter reads the full world position, replaces one axis and writes
            // all three back, so the other two axes keep their values.
            Vector3 position = GetPosition(node);
            SetPosition(node, x, position.y, position.z);
        }

        public static void SetPositionY(Node node, float y)
        {
            Vector3 position = GetPosition(node);
            SetPosition(node, position.x, y, position.z);
        }

        public static void SetPositionZ(Node node, float z)
        {
            Vector3 position = GetPosition(node);
            SetPosition(node, position.x, position.y, z);
        }

        public static Vector3 GetPosition(Node node)
        {
            return node.transform.position;
        }

        public static float GetPositionX(Node node)
        {
            return GetPosition(node).x;
        }

        public static float GetPositionY(Node node)
        {
            return GetPosition(node).y;
        }

        public static float GetPositionZ(Node node)
        {
            return GetPosition(node).z;
        }
    }
}
