/*
 * Announces this GameObject through GameEvents.OnRagdollSpawned once, in Start.
 */
using UnityEngine;

public class SendRagdollSpawnEvent : MonoBehaviour {
    
	private void Start () {
        GameEvents.OnRagdollSpawned(gameObject);
	}
}
