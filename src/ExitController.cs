/*
 * Turns a door plane into a portal that watches which side of the plane the camera is on each
 * frame. Once onCameraReady supplies the camera, OnCameraReady sets the plane, the starting side,
 * the title key and the glitch defaults, and then lets Update run. Crossing the plane within
 * DOOR_RADIUS of the door plays a short glitch sweep. Crossing to the positive side also fades out
 * and reloads the scene chosen by exitTarget. A looping hum grows louder as the camera nears the
 * plane.
 */
using UnityEngine;
using System.Collections;

public class ExitController : MonoBehaviour {
	public const float DOOR_RADIUS = 160f;

	const float startPos = 1;
	const float endPos = -7.4f;
	const float size = 0.6f;
	const float startPower = 0.03f;
	const float endPower = 0f;

	public enum ExitTarget {
		shatterdome,
		mysticalspace
	}

	public TextMesh missionTitleText;
	Camera cam;
	Plane plane;
	float lastSide;
	public AudioPlayer humPlayer;
	public AudioAsset humSound;
	public AudioAsset crossSound;

	public ExitTarget exitTarget;

	bool run;

	void Awake() {
		StartHumSound();
		run = false;
	}

	void OnEnable() {
		GameEvents.onCameraReady.Subscribe(OnCameraReady);
	}

	void OnDisable() {
		GameEvents.onCameraReady.Unsubscribe(OnCameraReady);
	}

	void OnCameraReady (CameraControl c) {
		cam = c.mainCamera;
		// The plane's normal is the door's forward, so a positive distance means the camera is in
		// front of the door.
		plane = new Plane(transform.forward, transform.position);
		lastSide = plane.GetDistanceToPoint(cam.transform.position);


		run = true;

		missionTitleText.GetComponent<LocalizedTextMesh>().key = (exitTarget == ExitTarget.shatterdome) ? "SIMULATOR_EXIT" : "MISSION_EXIT";

		var glitchEffect = cam.GetComponent<GlitchEffect>();
		glitchEffect.power = startPower;
		glitchEffect.position = 1f;
	}

	IEnumerator AnimateGlitch(float time) {
		AudioPlayer.Blast(crossSound);

		Timer t = new Timer(time);
		var glitch = cam.GetComponent<GlitchEffect>();
		glitch.enabled = true;
		glitch.size = size;

		float from = glitch.position;
		float frompow = glitch.power;

		while (t) {
			glitch.power = Mathf.Lerp(frompow, endPower, t.progress);
			glitch.position = Mathf.Lerp(from, endPos, t.progress);
			yield return null;
		}
		glitch.enabled = false;
		glitch.position = startPos;
		glitch.power = startPower;
	}

	void OnEnter() {
		StartCoroutine("LoadMysticalSpace");
	}

	void OnExit() {
	}

	IEnumerator LoadMysticalSpace() {
		yield return FaderOnGUI.FadeOut(3);
		Hierarchy.GetComponentWithTag<LevelReloader>("LevelReloader").Reload(exitTarget == ExitTarget.shatterdome ? "Shatterdome" : "MysticalSpace");
	}

	void Update() {
		if (!run) return;
		float thisSideVal = plane.GetDistanceToPoint(cam.transform.position);
		
		UpdateHumSound(Mathf.Abs(thisSideVal));
		// Compares signs, not values, and lastSide changes only on a crossing. Mathf.Sign treats 0
		// as positive, so touching the plane counts as the front side.
		if (Mathf.Sign(thisSideVal) < 0f != Mathf.Sign(lastSide) < 0f) {
			lastSide = thisSideVal;
			if ((cam.transform.position - transform.position).sqrMagnitude < DOOR_RADIUS*DOOR_RADIUS) {
				if (thisSideVal > 0f) OnEnter();
				else OnExit();
				// Stopping by name cancels a sweep still running, so the new sweep lerps from the
				// glitch's current position and power.
				StopCoroutine("AnimateGlitch");
				StartCoroutine("AnimateGlitch", 0.7f);
			}
		}
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.white * 0.5f;
		Gizmos.DrawWireSphere(transform.position, DOOR_RADIUS);
	}

	void StartHumSound() {
		humPlayer.audio.loop = true;
		humPlayer.SetVolume(0f);
		humPlayer.PlayAsset(humSound);
	}

	void UpdateHumSound(float dist) {
		// InverseLerp from maxDistance to minDistance gives 0 at or beyond maxDistance and 1 at or
		// inside minDistance, scaled by desiredVolume.
		humPlayer.SetVolume(Mathf.InverseLerp(humSound.maxDistance, humSound.minDistance, dist) * humSound.desiredVolume);
	}
}
