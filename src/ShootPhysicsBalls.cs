/*
 * Sprays physics balls: over 90 frames it spawns one ball per frame within 2 units of this object
 * and gives each one an explosion velocity change from explosionPos. Shoot and Stop start and stop
 * the run by name, and pressing G starts another run.
 */
using UnityEngine;
using System.Collections;

public class ShootPhysicsBalls : MonoBehaviour
{
	public GameObject ball, drip;
	public Transform explosionPos, dripPos;
	
	public void Shoot()
	{
		StartCoroutine("DoShoot");
	}

	IEnumerator DoShoot()
	{
		for(int i=0;i<90;i++)
		{
			GameObject go = Instantiate(ball, transform.position + Random.insideUnitSphere * 2f,transform.rotation) as GameObject;
			Rigidbody rb = go.rigidbody;
		
			rb.AddExplosionForce(600f, explosionPos.position , 100f, 0, ForceMode.VelocityChange);

			yield return null;
		}
	}
	
	public void Stop()
	{
		StopCoroutine("DoShoot");
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.G))
		 {
		 	StartCoroutine(DoShoot());
		 }
	}
}
