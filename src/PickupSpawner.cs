/*
 * Spawn places one pickupPrefab instance at this position, unrotated.
 */
using UnityEngine;

public class PickupSpawner : MonoBehaviour
{
	public GameObject pickupPrefab;

	public void Spawn()
	{
		GameObject.Instantiate( pickupPrefab, transform.position, Quaternion.identity );
	}
}
