/*
 * Sets a node's Rigidbody velocity and gravity through the reference cached in Node.Awake. Only
 * ResetVelocity checks that a Rigidbody exists; the other two need one.
 */
using UnityEngine;

namespace QuaroRio
{
    public static class Node_Physics
    {
        public static void ResetVelocity(Node node)
        {
            if (node.components.rigidBody)
            {
                node.components.rigidBody.velocity = Vector3.zero;
                node.components.rigidBody.angularVelocity = Vector3.zero;
            }
        }

        public static void SetGravity(Node node, bool gravity)
        {
            node.components.rigidBody.useGravity = gravity;
        }

        public static void SetVelocity(Node node, Vector3 velocity)
        {
            node.components.rigidBody.velocity = velocity;
        }
    }
}
