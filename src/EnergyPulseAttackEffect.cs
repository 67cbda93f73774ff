/*
 * Drives a charge-then-discharge attack effect through coroutines the caller runs. OnCharge plays
 * the child particle systems and ramps chargeFrac up to 1, widening random start sizes and
 * shifting colours as it goes. OnDischarge spawns a flash, then spaced shock planes scaled to the
 * electric move's range, and finally stops the particles and clears chargeFrac. Deactivate also
 * stops the particles and clears chargeFrac.
 */
using UnityEngine;
using System.Collections;

public class EnergyPulseAttackEffect : MonoBehaviour {

	public float chargeFrac;
	public ParticleSystem sys1;
	public ParticleSystem sys2;
	public ParticleSystem sys3;

	public float sys1Min;
	public float sys1Max;
	public Color sys2Min;
	public Color sys2Max;
	public Color sys3Min;
	public Color sys3Max;

	public GameObject shockPlane;
	public GameObject shockFlash;

	public float pulseInterval;
	public int pulses;

	public Transform pulseSpawnPos;

	public KaijuLeatherbackElectric specialMoveElectric;

	public IEnumerator OnCharge () {
		foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>()) {
			ps.Play ();
		}

		while (chargeFrac < 1f) {
			// At 0.5 per second, a charge starting from 0 reaches full in about two seconds.
			chargeFrac += 0.5f * Time.deltaTime;
			// The upper bound of the random size grows with chargeFrac, so sizes spread wider as
			// the charge builds.
			sys1.startSize = Random.Range (sys1Min, Mathf.Lerp (sys1Min, sys1Max, chargeFrac));
			sys2.startSize = Random.Range (sys1Min, Mathf.Lerp (sys1Min, sys1Max, chargeFrac));
			sys2.startColor = Color.Lerp (sys2Min, sys2Max, chargeFrac);
			sys3.startColor = Color.Lerp (sys3Min, sys3Max, chargeFrac);
			yield return null;
		}
	}

	public IEnumerator OnDischarge(){
		Instantiate (shockFlash, pulseSpawnPos.position, Quaternion.identity);

		for (int i = 0; i < pulses; i++) {
			GameObject g = Instantiate (shockPlane, pulseSpawnPos.position, Quaternion.identity) as GameObject;
			// Each plane grows to 3.5 times the move's maximum range.
			g.GetComponent<ScaleAndFade>().maxScale = specialMoveElectric.range.maxDistance * 3.5f;
			// The discharge lasts about pulses × pulseInterval seconds before the particles stop.
			yield return new WaitForSeconds(pulseInterval);
		}

		foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>()) {
			ps.Stop ();
		}

		chargeFrac = 0f;
	}

	public void Deactivate(){
		StopCoroutine ("OnCharge");
		StopCoroutine ("OnDischarge");
		foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>()) {
			ps.Stop ();
		}
		chargeFrac = 0f;
	}
}
