/*
 * Level phase that listens, while running, for the camera, the player and the mission start. On
 * positioning it keeps the player. Outside the MysticalSpace level it also hard-cuts the main
 * camera to the portal exit camera's pose. It then crossfades with zero duration to the player's
 * over-shoulder fixed position. The end of that crossfade or onBeginMission sets completed.
 * camControl is set only by onCameraLoaded, so that event has to come before positioning.
 */
using System.Collections;
using UnityEngine;

public class WaitForPlayerEnterScene : LevelPhase 
{
	GameObject playerGameObject;
	PlayerInput playerInput;

	CameraControl camControl;

	public override void OnActivate ()
	{
		base.OnActivate ();

		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
		GameEvents.onPlayerEnteredScene.Subscribe (OnPlayerEnteredScene);
		GameEvents.onPlayerPositioned.Subscribe(OnPlayerPositioned);
		GameEvents.onBeginMission.Subscribe(OnBeginMission);
	}

	public override void OnDeactivate ()
	{
		base.OnDeactivate ();

		GameEvents.onPlayerEnteredScene.Unsubscribe (OnPlayerEnteredScene);
		GameEvents.onBeginMission.Unsubscribe(OnBeginMission);
		GameEvents.onCameraLoaded.Unsubscribe (OnCameraLoaded);
		GameEvents.onPlayerPositioned.Unsubscribe (OnPlayerPositioned);
	}


	/// <summary>
	/// Re-subscribes when a running phase is re-enabled; OnDisable mirrors this, so disabling
	/// mid-phase drops the handlers.
	/// </summary>
	void OnEnable()
	{
		if( running )
		{
			GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
			GameEvents.onPlayerEnteredScene.Subscribe (OnPlayerEnteredScene);
			GameEvents.onPlayerPositioned.Subscribe(OnPlayerPositioned);
			GameEvents.onBeginMission.Subscribe(OnBeginMission);
		}
	}

	void OnDisable()
	{
		if( running )
		{
			GameEvents.onPlayerEnteredScene.Unsubscribe (OnPlayerEnteredScene);
			GameEvents.onBeginMission.Unsubscribe(OnBeginMission);
			GameEvents.onCameraLoaded.Unsubscribe (OnCameraLoaded);
			GameEvents.onPlayerPositioned.Unsubscribe (OnPlayerPositioned);
		}
	}

	private void OnPlayerEnteredScene(RobotHandle robo, BundleLoader.BundleHandle bundle)
	{
		playerGameObject = robo.gameObject;
	}

	/// <summary>
	/// Uses the player stored on entering or positioning, and turns off its FocusController before
	/// completing.
	/// </summary>
	void OnBeginMission(Missions.MissionType type)
	{
		FocusController fc = playerGameObject.GetComponentInChildren<FocusController> ();

		fc.enabled = false;

		completed = true;
	}

	void OnCameraLoaded(CameraControl camControl)
	{
		this.camControl = camControl;
	}

	void OnPlayerPositioned(GameObject gameObject)
	{
		playerGameObject = gameObject;

		if (Application.loadedLevelName != "MysticalSpace") {
						PortalExit portalExit = Hierarchy.GetComponentWithTag<PortalExit> ();

						Camera cam = portalExit.GetComponentInChildren<Camera> ();

						// pos takes the portal camera's pose so the hard cut holds that view.
						CameraFixedPosition pos = camControl.GetComponentInChildren<CameraFixedPosition> ();

						camControl.mainCamera.transform.position = cam.transform.position;
						camControl.mainCamera.transform.rotation = cam.transform.rotation;
			
						pos.position = cam.transform.position;
						pos.rotation = cam.transform.rotation;
			
						camControl.HardCut (pos);
				}

		OverShoulderCamPosition ov = playerGameObject.GetComponentInChildren<OverShoulderCamPosition>();
		
		CameraFixedPosition fixPos = ov.GetComponentInChildren<CameraFixedPosition>();
		
		// When the player is positioned, the move to the first shot in the cutscene
		fixPos.position = fixPos.trans.position;
		fixPos.rotation = fixPos.trans.rotation;

		StartCoroutine("CrossfadeAndComplete", fixPos);
	}

	IEnumerator CrossfadeAndComplete(CameraScript camScript)
	{
		// A crossfade duration of 0.0 is passed, and completion is set only after the yield
		// returns.
		yield return camControl.CrossFade(camScript, 0.0f);
		
		// and complete the phase!
		completed = true;
	}
}
