/*
 * Applies these settings to the main camera when a mission of the target type initializes, using
 * the controller captured from the camera-loaded event. When shadows are off, each player, kaiju
 * or ragdoll spawn destroys every character-shadow-tagged object.
 */
using UnityEngine;

public class CameraSettings : SettingsScript {
	
	public Missions.MissionType targetMission;
	public bool useShadows = true;
	
	CameraControl cc;

	void OnEnable(){
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
		GameEvents.onInitializeMission.Subscribe(Initialize);
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
		GameEvents.onKaijuSpawned.Subscribe(OnPlayerEnteredScene);
		GameEvents.onRagdollSpawned.Subscribe(OnPlayerEnteredScene);
	}

	void OnDisable(){
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
		GameEvents.onInitializeMission.Unsubscribe(Initialize);
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
		GameEvents.onKaijuSpawned.Unsubscribe(OnPlayerEnteredScene);
		GameEvents.onRagdollSpawned.Unsubscribe(OnPlayerEnteredScene);
	}

	void OnCameraLoaded(CameraControl cc){
		this.cc = cc;
	}

	protected void Initialize(Missions.MissionType type){
		if(type != targetMission)
			return;

		// Needs the camera-loaded event to have fired first, since cc is only set there.
		Apply(cc.mainCamera);
	}

	void OnPlayerEnteredScene()
	{
		if(!useShadows)
		{
			// Looks up shadows by tag each time, so shadows created by later spawns are also
			// removed.
			foreach (AutoCharacterShadow go in Hierarchy.GetComponentsWithTag<AutoCharacterShadow>("CharacterShadow"))
			{
				Destroy(go.gameObject);
			}
		}
	}
}
