/*
 * Plays every particle system under oceanSpray once per sine cycle: it fires when sin(time ×
 * phaseTime) rises above 0.9, then latches until the sine falls below -0.9.
 */
using UnityEngine;

public class AdjustGerstnerOVerTime : MonoBehaviour {
	public float phaseTime;

	public GameObject oceanSpray;
	private ParticleSystem[] sys;

	void Start () {
		sys = oceanSpray.GetComponentsInChildren<ParticleSystem>();
	}

	private bool done = false;

	void Update () {
		if (Mathf.Sin (Time.time * phaseTime) > 0.9f && !done) {
			foreach (ParticleSystem ps in sys) {
				ps.Play ();
			}
			done = true;
		}
		if (Mathf.Sin (Time.time * phaseTime) < -0.9f)
			done = false;
	}
}
