/*
 * Reports the first Entity here or in children to GameEvents.OnKaijuSpawned in Start.
 */
using UnityEngine;

public class SendSpawnEvent : MonoBehaviour {
	private void Start () {
        GameEvents.OnKaijuSpawned(GetComponentInChildren<Entity>());
	}
}
