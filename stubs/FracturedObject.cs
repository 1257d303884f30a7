// Stand-in for the mesh-fracture asset's FracturedObject: no chunks, it records the explosion.
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
    public bool exploded;

    public void ResetChunks()
    {
        exploded = false;
    }

    public void Explode(Vector3 position, float force)
    {
        exploded = true;
    }
}
