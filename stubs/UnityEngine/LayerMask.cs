// Stand-in for the game engine's UnityEngine.LayerMask: the project's layers.
namespace UnityEngine
{
    public static class LayerMask
    {
        public static int NameToLayer(string name)
        {
            switch (name)
            {
                case "FRIEND":
                    return 8;
                case "ENEMY":
                    return 9;
            }
            return -1;
        }
    }
}
