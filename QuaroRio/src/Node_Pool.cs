/*
 * Stores the index that Node.Destroy hands back to the node's pool.
 */
namespace QuaroRio
{
    public static class Node_Pool
    {
        public static void SetPoolIndex(Node node, int index)
        {
            node.states.index = index;
        }
    }
}
