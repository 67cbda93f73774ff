/*
 * Instantiates a prefab at a spawn group's next free point, dropped onto the ground. It optionally
 * parents the instance and registers it with the flock creator.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("Waves and Spawning/Spawn Manager")]
public class SpawnManager : MonoBehaviour
{
    public LayerMask groundLayers;

    public FlockCreator flockCreator;

    public Transform spawnParent;

    [HideInInspector]
    public List<SpawnGroup> groups;

    public GameObject Spawn(GameObject prefab, SpawnGroup group, bool hostileOnSpawn)
    {
        SpawnPoint pos;
        if (group.points.Count == 0)
        {
            // A group without points spawns at the manager's own position and rotation.
            pos = new SpawnPoint(transform);
        }
        else
        {
            pos = group.GetFreePosition();
        }

        // Place the spawn point on the ground below it
        RaycastHit hit;
        // Casts straight down with no length limit. If nothing on groundLayers is hit, for example
        // when the point lies below the terrain, the original height is kept.
        if (Physics.Raycast(pos.position, -Vector3.up, out hit, Mathf.Infinity, groundLayers))
        {
            pos.position = hit.point;
        }

        var instance = (GameObject)Object.Instantiate(prefab, pos.position, pos.rotation);
        if (spawnParent != null)
        {
            instance.transform.parent = spawnParent;
        }
        
        // The NavigationEntity found among the instance's children is what joins the flock.
        flockCreator.AddToFlock(instance.GetComponentInChildren<NavigationEntity>());

        return instance;
    }
}
