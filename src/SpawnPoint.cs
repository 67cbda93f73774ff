/*
 * Copy of a transform's position and rotation, taken when constructed.
 */
using UnityEngine;

public struct SpawnPoint
{
    public Vector3 position;
    public Quaternion rotation;

    public SpawnPoint(Transform t)
    {
        position = t.position;
        rotation = t.rotation;
    }
}
