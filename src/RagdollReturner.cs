/*
 * A plain class, not a component, holding one ragdoll GameObject reference.
 */
using UnityEngine;

public class RagdollReturner {
	
	public GameObject ragdoll;
}
