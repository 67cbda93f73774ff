/*
 * Starts a continuous camera shake with its settings on start; StopShake resets the shake camera.
 */
using UnityEngine;

public class ShakyCamEffect : MonoBehaviour {

	public AdditiveShakeCam shakeCam;
	public ShakeSettings settings;

	// Use this for initialization
	void Start () {
		StartShake();
	}
	
	public void StopShake() {
		shakeCam.Reset();
	}

	public void StartShake() {
		shakeCam.DoContinuousShake(settings);
	}
}
