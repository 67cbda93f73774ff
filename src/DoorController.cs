/*
 * Runs a mission door. Once the camera-ready event arrives, it builds a plane through the door
 * facing its forward axis and shows either a locked state or an opening portal. Update then tracks
 * which side of the plane the camera is on and sets the hum volume from the distance. A crossing
 * within DOOR_RADIUS loads the portal or interrupts it, and it replays a glitch sweep on the
 * camera. OnEnable and OnDisable keep the event subscription paired.
 */
using UnityEngine;
using System.Collections;

public class DoorController : MonoBehaviour {
	/// <summary>
	/// startPos, endPos, size, startPower and endPower set the camera glitch sweep: position goes 1
	/// to -7.4 and power goes 0.03 to 0 while the sweep runs.
	/// </summary>
	const float startPos = 1f;
	const float endPos = -7.4f;
	const float size = 0.6f;
	const float startPower = 0.03f;
	const float endPower = 0f;

	public const float DOOR_RADIUS = 160f; 

	public PortalEntrance entrance;
	public TextMesh missionCategoryText;
	public TextMesh missionSubTitleText;
	public TextMesh missionTitleText;
	public TextMesh[] numberDigits;
	public Missions.MissionType type = Missions.MissionType.Mission2;
	public MeshRenderer cross;
	
	Camera cam;
	Plane plane;
	float lastSide;
	
	public AudioPlayer humPlayer;
	public AudioAsset humSound;
	public AudioAsset crossSound;
	public bool isLocked;

	void Start() {
		StartHumSound();

		foreach (TextMesh tm in numberDigits) {
			tm.renderer.enabled = false;
		}
		// Update does nothing until OnCameraReady has cached the camera and the plane.
		run = false;
	}

	void OnEnable() {
		GameEvents.onCameraReady.Subscribe(OnCameraReady);
	}

	void OnDisable() {
		GameEvents.onCameraReady.Unsubscribe(OnCameraReady);
	}
	
	bool run;
	void OnCameraReady(CameraControl c) {
		cam = c.mainCamera;
		plane = new Plane(transform.forward, transform.position);
		// The signed distance is kept so later frames can detect a change of side.
		lastSide = plane.GetDistanceToPoint(cam.transform.position);
		run = true;

		isLocked = !DoorUnlocks.IsUnlocked(type);
		if(isLocked) {
			cross.enabled = true;
			// A fresh material copy keeps the red tint on this text only.
			missionCategoryText.renderer.material = new Material(missionCategoryText.renderer.material);
			missionCategoryText.renderer.material.color = Color.red;
			missionCategoryText.GetComponent<LocalizedTextMesh>().key = "MISSION_LOCKED";
		} else {
			StartCoroutine("StartPortal");
		}
		missionSubTitleText.GetComponent<LocalizedTextMesh>().key = Missions.GetSubtitleKey(type);
		missionTitleText.GetComponent<LocalizedTextMesh>().key = Missions.GetTitleKey(type);
		GlitchEffect ge = cam.GetComponent<GlitchEffect>();
		ge.power = startPower;
		ge.position = startPos;
	}

	IEnumerator StartPortal() {
		yield return entrance.Initialize();
		
		GetComponentInChildren<Collider>().enabled = false;
		foreach (TextMesh tm in numberDigits) {
			tm.renderer.enabled = true;
		}

		cross.enabled = false;
		missionCategoryText.renderer.material.color = Color.white;
		missionCategoryText.GetComponent<LocalizedTextMesh>().key = Missions.GetCategoryKey(type);

		yield return entrance.Show();
	}

	IEnumerator AnimateGlitch(float time) {
		AudioPlayer.Blast(crossSound);
		var t = new Timer(time);
		var ge = cam.GetComponent<GlitchEffect>();
		ge.enabled = true;
		ge.size = size;
		float from = ge.position;
		float frompow = ge.power;
		while(t) {
			ge.power =Mathf.Lerp(frompow, endPower, t.progress);
			ge.position = Mathf.Lerp(from, endPos, t.progress);
			yield return null;
		}
		// Resetting to the start values lets the next sweep begin from the same glitch state.
		ge.enabled = false;
		ge.position = startPos;
		ge.power = startPower;
	}
	void OnEnter () {
		GameEvents.OnPlayerEnteredDoor();
		StartCoroutine("LoadPortal");
	}

	IEnumerator LoadPortal() {
		yield return entrance.Load();
		entrance.AnimateWarpIn();
	}

	void OnExit() {
		entrance.Interrupt();
	}
	
	void Update () {
		if(!run)
			return;
		// Do a check to see if we crossed the plane
		float newSide = plane.GetDistanceToPoint(cam.transform.position);
		
		UpdateHumSound(Mathf.Abs(newSide));
		// Mathf.Sign returns 1 for 0, so a camera exactly on the plane counts as the positive
		// side. Example: lastSide 0.3 and newSide -0.2 is a crossing to the negative side, which
		// calls OnExit.
		if(Mathf.Sign(newSide) < 0 != Mathf.Sign(lastSide) < 0)
		{
			// lastSide changes only on a crossing, which is enough because only its sign is
			// compared.
			lastSide = newSide;

			// A crossing farther than 160 units from the door updates the side but triggers
			// nothing.
			if((cam.transform.position - transform.position).sqrMagnitude < DOOR_RADIUS * DOOR_RADIUS) {
				if(newSide > 0) {
					OnEnter();
				}
				else {
					OnExit();
				}
				// The stop and restart make a quick second crossing begin a new sweep from the
				// glitch's current position.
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
		humPlayer.SetVolume (0.0f);
		humPlayer.PlayAsset (humSound);
	}

	void UpdateHumSound(float dist) {
		// The inverted InverseLerp gives full volume at minDistance or closer and silence at
		// maxDistance or beyond. Example: min 10, max 50 and dist 30 give 0.5 × desiredVolume.
		humPlayer.SetVolume(Mathf.InverseLerp(humSound.maxDistance, humSound.minDistance, dist) * humSound.desiredVolume);
	}
}
