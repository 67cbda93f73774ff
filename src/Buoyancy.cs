/*
 * Floats a rigidbody by applying, at each point of a 17 by 17 grid under the hull, a vertical
 * spring force toward the ocean surface plus damping from that point's vertical velocity.
 */
using UnityEngine;

public class Buoyancy : MonoBehaviour {
	public Ocean ocean;
	
	float ypos;
	Vector3[] blobs;
	float mag = 1f;
	int ax = 17;
	int ay = 17;
	
	public float dampCoeff = 0.2f;
	public float hullLength = 60f;
	public float hullWidth = 10f;


	// Use this for initialization
	void Start ()
	{
		ypos = ocean ? ocean.waterHeight : 0f;
		// Spring stiffness per point is the mass spread over the 289 points, times 100; for
		// example a mass of 1000 gives about 346 per unit of depth.
		mag = rigidbody.mass / (ax * ay) * 100f;
		rigidbody.centerOfMass = new Vector3(0, -10, 0);

		float length = hullLength;
		float width = hullWidth;

		blobs = new Vector3[ax * ay];

		int ii = 0;
		float idx = 1f / (ax - 1);
		float idy = 1f / (ay - 1);
		for (int i = 0; i < ax; i++)
		{
			for (int j = 0; j < ay; j++)
			{
				// Points span the width on x and the length on z, centred on the origin: i = 0
				// gives -width/2 and i = 16 gives +width/2.
				blobs[ii] = new Vector3((-0.5f + i * idx) * width, 0f, (-0.5f + j * idy) * length) + Vector3.up * ypos;
				ii++;
			}
		}
	}
	
	void FixedUpdate ()
	{
		for(int i = 0; i < blobs.Length; ++i){
			Vector3 localPoint = blobs[i];
			Vector3 worldPoint = transform.TransformPoint(localPoint);
			float pointYvelocity = rigidbody.GetPointVelocity(worldPoint).y;
			if (ocean)
			{
				Vector3 np = new Vector3(worldPoint.x, ocean.GetWaterHeightAtLocation(worldPoint.x, worldPoint.z), worldPoint.z);
				GizmosUtils.DebugUtils.DrawCircleXZ(np, 1f);
				Debug.DrawLine(np,np - Vector3.up * 30f);
				rigidbody.AddForceAtPosition(-Vector3.up * (mag * (worldPoint.y - np.y) + dampCoeff * pointYvelocity), worldPoint);
			}
			else
			{
				rigidbody.AddForceAtPosition(-Vector3.up * (mag * worldPoint.y + dampCoeff * pointYvelocity), worldPoint);
			}
		}
	}
}
