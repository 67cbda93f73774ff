/*
 * Once a debris body nearly stops moving, removes its rigidbody and any attached particle effect.
 * It then sinks the object ten units over two seconds and destroys it.
 */
using UnityEngine;
using System.Collections;

public class MakeDebrisStatic : MonoBehaviour 
{
	public GameObject particleEffect;
	
	Transform _trans;
	Transform trans
	{
		get
		{
			if(_trans == null)	_trans = transform;
			return _trans;
		}
	}
	
	IEnumerator Start() {
		if(particleEffect != null)
		{
			GameObject go = Instantiate(particleEffect, trans.position, trans.rotation) as GameObject;
			go.transform.parent = trans;
			go.GetComponent<ParticleSystem>().Play();
			// Keeps the spawned instance, so the later Destroy removes it rather than the prefab.
			particleEffect = go;
		}
		
		yield return null;
		yield return null;
		StartCoroutine(CheckMovement());
	}
	
	float wait = 2;
	IEnumerator CheckMovement()
	{
		while(true)
		{
			if(rigidbody != null)
			{
				// Squared thresholds of 0.5 mean speeds up to about 0.71 count as still.
				if(rigidbody.velocity.sqrMagnitude <= 0.5f)
				{
					if(rigidbody.angularVelocity.sqrMagnitude <= 0.5f)
					{
						// With the rigidbody destroyed, the null check fails on later frames, so
						// Remove starts only once.
						Destroy(rigidbody);
						if(particleEffect != null)
							Destroy(particleEffect);
						StartCoroutine(Remove());
					}
				}
			}
			yield return null;
		}
	}
	
	IEnumerator Remove()
	{
		yield return new WaitForSeconds(wait);
		Timer t = new Timer(wait);
		Vector3 pos = trans.position;
		Vector3 tPos = pos;
		tPos.y -= 10;
		while(t)
		{
			trans.position = Vector3.Lerp(pos, tPos, t.progress);
			yield return null;
		}
		Destroy(gameObject);
	}
}
