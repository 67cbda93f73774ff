/*
 * DoStuff starts a coroutine that, each frame while the Timer built from adjustmentTime converts
 * to true, lerps start speed, start size and emission rate by the timer's progress and adds random
 * jitter to speed and size.
 */
using UnityEngine;
using System.Collections;

public class AdjustParticleValuesOverTime : MonoBehaviour {
	public float adjustmentTime;
	public float startSpeed;
	public float endSpeed;
	public float speedVariance;
	public float startSize;
	public float endSize;
	public float sizeVariance;
	public float startEmission;
	public float endEmission;
	public float startLife;
	public float endLife;

	private ParticleSystem sys;

	public void DoStuff () {
		sys = particleSystem;
		StartCoroutine (AdjustSpeed());
	}

	IEnumerator AdjustSpeed(){
		var t = new Timer(adjustmentTime);
		float sp;
		float spv;
		float sz;
		float szv;
		while (t) {
			sp = Mathf.Lerp(startSpeed, endSpeed, t.progress);
			spv = Random.Range (0f, speedVariance);
			// The net offset is spv/2, so with sp 4 and speedVariance 2 the start speed lands
			// between 4 and 5.
			sys.startSpeed = sp - spv/2f + spv;
			sz = Mathf.Lerp (startSize, endSize, t.progress);
			szv = Random.Range (0f, sizeVariance);
			sys.startSize = sz - szv/2f + szv;
			sys.emissionRate = Mathf.Lerp (startEmission, endEmission, t.progress);
			yield return null;
		}
	}
}
