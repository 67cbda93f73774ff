/*
 * Only holds an array of particle systems and has no methods.
 */
using UnityEngine;

public class CleanupParticles : MonoBehaviour {
	public ParticleSystem[] particleSystems;
}
