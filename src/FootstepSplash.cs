/*
 * At Start, attaches a splash prefab instance to each leg, parented so it follows the leg, and
 * caches its first particle system. DoSplashLeft and DoSplashRight then replay those systems, so
 * Start must run before either is called.
 */
using UnityEngine;

public class FootstepSplash : MonoBehaviour {
	public GameObject leftSplash;
	public GameObject rightSplash;

	public Transform leftLeg;
	public Transform rigthLeg;

	public ParticleSystem leftSplashFX;
	public ParticleSystem rightSplashFX;
	// Use this for initialization
	void Start () {
		GameObject g =  Instantiate(leftSplash, leftLeg.position, leftLeg.rotation) as GameObject;
		g.transform.parent = leftLeg;
		// This overwrites any value assigned to leftSplashFX in the Inspector.
		leftSplashFX = g.GetComponentInChildren<ParticleSystem>();

		g = Instantiate(rightSplash, rigthLeg.position, rigthLeg.rotation) as GameObject;
		g.transform.parent = rigthLeg;
		rightSplashFX = g.GetComponentInChildren<ParticleSystem>();
	}

	public void DoSplashLeft () {
		leftSplashFX.Play();
	}

	public void DoSplashRight () {
		rightSplashFX.Play();
	}
}
