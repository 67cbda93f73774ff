/*
 * When the player leaves the scene, stops every child particle system and hides its renderer, each
 * through its own coroutine that finishes in the same frame.
 */
using UnityEngine;
using System.Collections;

public class FadeParticlesOnExit : MonoBehaviour {
	void OnEnable () {
		GameEvents.onPlayerExitScene.Subscribe(OnPlayerExitScene);
	}

	void OnDisable () {
		GameEvents.onPlayerExitScene.Unsubscribe(OnPlayerExitScene);
	}

	void OnPlayerExitScene () {
		foreach (var particle in GetComponentsInChildren<ParticleSystem>()) {
			StartCoroutine(Fade (particle));
		}
	}

	IEnumerator Fade (ParticleSystem ps) {
		ps.Stop();
		ps.renderer.enabled = false;
		yield break;
	}
}
