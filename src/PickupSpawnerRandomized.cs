/*
 * Spawn instantiates the current random pick at this position, then rolls the next one.
 */
using UnityEngine;

public class PickupSpawnerRandomized : MonoBehaviour
{
	private GameObject pickupPrefab;
	public GameObject[] randomPickups;

	void Start()
	{
		// The integer form of Random.Range excludes the max, so every array element can be chosen.
		pickupPrefab = randomPickups[Random.Range(0, randomPickups.Length)];
	}

	public void Spawn()
	{
		if(pickupPrefab != null) GameObject.Instantiate(pickupPrefab, transform.position, Quaternion.identity);
		pickupPrefab = randomPickups[Random.Range(0, randomPickups.Length)];
	}
}
