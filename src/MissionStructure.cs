using System.Collections;
using UnityEngine;

// Base of a mission's scripted sequence: when the mission begins, the scene's player input,
// letterbox, camera and HUD are looked up and ExecuteStructure starts.
public class MissionStructure : MonoBehaviour
{
	protected PlayerInput playerInput;
	protected Letterbox letterbox;
	protected CameraControl camControl;
	protected CameraScript gameCam;
	protected HudAlphaManager hudAlphaManager;

	void OnEnable()
	{
		GameEvents.onBeginMission.Subscribe(OnBeginMission);
	}

	void OnDisable()
	{
		GameEvents.onBeginMission.Unsubscribe(OnBeginMission);
	}

	void OnBeginMission(Missions.MissionType type)
	{
		playerInput = Hierarchy.GetComponentWithTag<PlayerInput>("Player");
		letterbox = Hierarchy.GetComponentWithTag<Letterbox>("Letterbox");
		camControl = Hierarchy.GetComponentWithTag<CameraControl>("CameraControl");
		gameCam = camControl.GetComponentInChildren<Camera3rdPersonRestricted>();
		hudAlphaManager = Hierarchy.GetComponentWithTag<HudAlphaManager>("HUD");
		StartCoroutine(ExecuteStructure());
	}

	protected virtual IEnumerator ExecuteStructure()
	{
		yield break;
	}

	// Turns the HUD off under this object (the structure releases it) and waits out the cutscene.
	protected IEnumerator PlayCutscene(Cutscene cutscene)
	{
		hudAlphaManager.RequestMode(this, HudAlphaManager.Mode.Off);
		yield return cutscene.Play();
	}
}
