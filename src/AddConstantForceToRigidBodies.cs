/*
 * Adds a ConstantForce applying forceToAdd to each Rigidbody found on this object and its children
 * at Start.
 */
using UnityEngine;

public class AddConstantForceToRigidBodies : MonoBehaviour {

	public Vector3 forceToAdd;
	
	// Use this for initialization
	void Start () {
		Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
		
		foreach(Rigidbody rigidbody in rigidbodies)
		{
			ConstantForce newForce = rigidbody.gameObject.AddComponent<ConstantForce>();
			newForce.force = forceToAdd;
		}
	}
}
