/*
 * Editor helper that, whenever gizmos draw, snaps this marker to groundHeight above the ground
 * below it. It then draws a sphere, a drop line and a small circle.
 */
using UnityEngine;

public class FlyingPosition : MonoBehaviour {

	public LayerMask groundLayers;

	Transform _trans;
	Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}

	public float groundHeight = 10;

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(trans.position, 10);

		Vector3 ground = trans.position - Vector3.up * groundHeight;
		float groundCheckDist = 10;
		RaycastHit hit;
		// The ray starts 10 units above, so ground slightly above the marker is still found. A
		// miss leaves the position as it is.
		if (Physics.Raycast(trans.position + Vector3.up * groundCheckDist, -Vector3.up, out hit, Mathf.Infinity, (int)groundLayers))
		{
			trans.position = hit.point + Vector3.up * groundHeight;
		}

		Gizmos.DrawLine(trans.position, ground);
		GizmosUtils.DrawCircleXZ(ground, 1);
	}

}
