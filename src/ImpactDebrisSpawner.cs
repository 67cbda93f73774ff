/*
 * Handles an impact in three steps. It shakes the camera with a strength that falls off with
 * distance, places an impact effect facing along the surface normal, and scatters debris pieces on
 * a disc around the hit point, pushed by an explosion.
 */
using UnityEngine;

public class ImpactDebrisSpawner: MonoBehaviour
{	
	public float radius;
	public LayerMask mask;
	public int debrisAmount;
	public GameObject[] debrisPieces;
	
	public GameObject impactEffect;
	public Transform parentT;
	
	public ShakeSettings settings;
	public AdditiveShakeCam camShake;
	
	public float minShakeDist;
	public float maxShakeDist;
	
	float cachMagX;
	float cachMagY;
	float cachMagAng;
	
	float shakeFrac;
	
	void Start()
	{
		// Base magnitudes are cached so each DoSpawn scales from them, not from the previous
		// call's scaled values.
		cachMagX = settings.xAxisSettings.magnitude;
		cachMagY = settings.yAxisSettings.magnitude;
		cachMagAng = settings.angleSettings.magnitude;
	}
	
	public void  DoSpawn(Vector3 pos, Vector3 normal, float dist)
	{
		// Example: min 10, max 50, dist 35 gives 1 - 25/50 = 0.5. A dist at or below min gives 1,
		// and one at or beyond min+max gives 0.
		shakeFrac = 1-Mathf.Clamp(dist - minShakeDist, 0, maxShakeDist)/ maxShakeDist;
		
		settings.xAxisSettings.magnitude = cachMagX*shakeFrac;
		settings.yAxisSettings.magnitude = cachMagY*shakeFrac;
		settings.angleSettings.magnitude = cachMagAng*shakeFrac;
		
		camShake.DoPulseShake(settings);
		
		GameObject impact = Instantiate(impactEffect, pos, Quaternion.LookRotation(normal, Vector3.up)) as GameObject;
		if(parentT != null)
			impact.transform.parent = parentT;
		
		// These two axes are perpendicular to the normal and span the disc. A normal parallel to
		// up makes both zero, so every piece lands at pos.
		Vector3 proj1 =  Vector3.Cross(normal, Vector3.up);
		Vector3 proj2 =  Vector3.Cross(proj1, normal);
		
		for(int i = 0; i < debrisAmount; i++)
		{
			Vector2 circular = Random.insideUnitCircle*radius;
			Vector3 pos2 = pos + proj1*circular.x + proj2*circular.y;
			
			Debug.DrawLine(pos, pos2, Color.red, 5);
			
			GameObject piece = Instantiate(
				debrisPieces[Random.Range(0, debrisPieces.Length)],
				pos2,
				Quaternion.LookRotation(normal)
			) as GameObject;
			
			// The explosion centre sits one radius behind the surface, and its reach is five
			// radii.
			piece.rigidbody.AddExplosionForce(200000, pos + radius*-normal, radius*5,0, ForceMode.Force);
		}
	}
}
