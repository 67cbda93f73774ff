/*
 * Calls Spawn on every PickupSpawnerRandomized under this object when triggered. In the editor it
 * marks each one with a 15-unit sphere.
 */
using UnityEngine;

public class TE_SpawnRandomPickups : TriggeredEvent
{
    /// <summary>
    /// Searched again on every access, so the array always reflects the current children.
    /// </summary>
    PickupSpawnerRandomized[] spawners => GetComponentsInChildren<PickupSpawnerRandomized>();

    public override void Trigger()
    {
        foreach (var spawner in spawners)
        {
            spawner.Spawn();
        }
    }

    void OnDrawGizmos()
    {
        foreach (var spawner in spawners)
        {
            Gizmos.DrawSphere(spawner.transform.position, 15f);
        }
    }
}
