/*
 * While enabled, turns off the first AudioReverbZone found under the robot that enters a scene.
 */
using UnityEngine;

public class RemoveReverbOnPlayerEnteredScene : MonoBehaviour {
	void OnEnable () {
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
	}

	void OnPlayerEnteredScene (RobotHandle hanny, BundleLoader.BundleHandle bunny) {
		GameObject gameObject = hanny.gameObject;

		gameObject.GetComponentInChildren<AudioReverbZone>().enabled = false;
	}

	void OnDisable () {
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
	}
}
