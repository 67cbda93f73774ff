/*
 * Calls Spawn on every PickupSpawner under this object when triggered. In the editor it marks each
 * one with a 15-unit sphere.
 */
using UnityEngine;

public class TE_SpawnPickups : TriggeredEvent
{
    /// <summary>
    /// Searched again on every access, so the array always reflects the current children.
    /// </summary>
    PickupSpawner[] spawners => GetComponentsInChildren<PickupSpawner>();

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
