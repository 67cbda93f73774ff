/*
 * Detaches this object to the scene root when it starts.
 */
using UnityEngine;

public class UnparentOnStart : MonoBehaviour {
	
	void Start() {
		transform.parent = null;
	}
}
