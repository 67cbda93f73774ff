/*
 * Draws a gizmo line from this object to fixedJoint's anchor point.
 */
using UnityEngine;

public class DrawChain : MonoBehaviour
{
	public Joint fixedJoint;
	
	void OnDrawGizmos()
	{
		Gizmos.DrawLine (transform.position, transform.TransformPoint (fixedJoint.anchor));
	}
}
