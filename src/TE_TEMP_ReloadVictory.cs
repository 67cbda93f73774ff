/*
 * Runs the end-of-mission portal sequence when triggered. The portal is prepared and a cutscene
 * plays alongside a long notification, and then the mission is marked finished. Once the robot
 * comes within range and stops moving, the view switches to the first-person end-game character.
 * Camera control and the robot handle arrive through load events and must both be set before
 * Trigger.
 */
using System.Collections;
using UnityEngine;

public class TE_TEMP_ReloadVictory : TriggeredEvent
{
	/// <summary>
	/// Horizontal distance from the portal at which the robot counts as arrived. The editor also
	/// draws it as a wire sphere.
	/// </summary>
	public const float TRIGGER_RANGE = 200f;

	public PortalEntrance entrance;
	CameraControl camControl;
	RobotHandle handle;
	public LayerMask groundMask;

	GameHUDAlphaManager gameAlphaManager;
	SimulatorHUDAlphaManager simAlphaManager;
	public GameObject minimapMarkerPrefab;

	public Cutscene cutScene;
	public Missions.NotificationKey titleKey;
	public Missions.NotificationKey bodyKey;


	public override void Trigger()
	{
		StartCoroutine("OpenPortal");
	}

	void OnEnable()
	{
		gameAlphaManager = Hierarchy.GetComponentWithTag<GameHUDAlphaManager>("HUD");
		simAlphaManager = Hierarchy.GetComponentWithTag<SimulatorHUDAlphaManager>("SimulatorHUD");

		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
		GameEvents.onRobotLoaded.Subscribe(OnRobotLoaded);
	}

	void OnDisable()
	{
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
		GameEvents.onRobotLoaded.Unsubscribe(OnRobotLoaded);
	}

	void OnCameraLoaded(CameraControl ctrl)
	{
		camControl = ctrl;
	}

	void OnRobotLoaded(RobotHandle hannie)
	{
		handle = hannie;
	}

	Coroutine WaitForPlayerToEnterRange()
	{
		// Returned as a Coroutine so that OpenPortal can yield on it and wait for it to finish.
		return StartCoroutine("WaitForPlayerToEnterRangeImpl");
	}

	IEnumerator WaitForPlayerToEnterRangeImpl()
	{
		var trans = handle.gameObject.transform;
		var enter = entrance.transform;

		// Compares squared lengths against 200 squared, which is 40000, so no square root is
		// needed.
		while(Math.FlattenY(trans.position - enter.position).sqrMagnitude > TRIGGER_RANGE * TRIGGER_RANGE)
		{
			yield return null;
		}
	}

	IEnumerator OpenPortal()
	{
		yield return entrance.Initialize();
		yield return entrance.Load();

		RemoveMapMarkers();

		// Started without yielding, so the cutscene runs alongside the rest of this sequence.
		StartCoroutine("DoCutscene");

		var nono = Hierarchy.GetComponentWithTag<Notifications>("HUD");
		nono.ShowTimedMessage(Missions.GetNotificationKey(titleKey), Missions.GetNotificationKey(bodyKey), Notifications.NotificationType.Attention, 50000f);

		yield return new WaitForSeconds(1.5f);
		DoorUnlocks.SetMissionFinished(CurrentMission.missionType);
		GameEvents.OnOpenExitPortal();

		yield return entrance.Show();
		yield return entrance.AnimateWarpIn();

		yield return WaitForPlayerToEnterRange();

		// The long-lived notification is cleared only here, once the robot is in range.
		nono.KillMessage();

		gameAlphaManager.RequestMode(this, HudAlphaManager.Mode.OnlyNotifiers);

		yield return WaitForCharacterGrounded();

		GameEvents.OnEndMission();

		var c1st = camControl.GetComponentInChildren<FirstPersonCameraControl>();
		var controller = Hierarchy.GetComponentWithTag<CharacterController>("EndGameController");


		c1st.target = Hierarchy.FindTagged(controller.transform, "FirstPersonTarget");

		// Placed 70 units above the robot with only the robot's yaw, so the controller stands
		// upright.
		controller.transform.position = handle.gameObject.transform.position + Vector3.up * 70f;
		controller.transform.rotation = Quaternion.Euler(0f, handle.gameObject.transform.eulerAngles.y, 0f);
		RaycastHit hit;

		var ray = new Ray(controller.transform.position + Vector3.up * 80f, -Vector3.up);
		if(Physics.Raycast(ray, out hit, 1000f, groundMask))
		{
			var pos = controller.transform.position;
			// Example: a ground hit at y 10 with a controller height of 2 gives y 12.1. Without a
			// hit, the controller stays 70 units above the robot.
			pos.y = hit.point.y + 0.1f + controller.height / 2f;
			controller.transform.position = pos;
		}
		else
		{
			Debug.LogError("no surface!");
		}

		gameAlphaManager.RequestMode(this, HudAlphaManager.Mode.Off);

		yield return camControl.CrossFade(c1st, 1f);

		if (simAlphaManager == null)
		{
			Application.LoadLevelAdditive("_AdditiveSimulatorHUD");
			// An additively loaded scene is only ready in the next frame, so the lookup waits one
			// frame.
			yield return null;
			simAlphaManager = Hierarchy.GetComponentWithTag<SimulatorHUDAlphaManager>("SimulatorHUD");
		}

		simAlphaManager.RequestMode(this, HudAlphaManager.Mode.On);

		// Moves the robot far from the play area once the view has switched.
		handle.gameObject.transform.position = new Vector3(1000f, -1000f, 1000f);
	}

	Coroutine WaitForCharacterGrounded()
	{
		// Robot input is disabled before polling, so only leftover motion has to settle below 0.01
		// units per second.
		handle.gameObject.GetComponentInChildren<PlayerInput>().Disable(this);
		return StartCoroutine("WaitForCharacterGroundedImpl");
	}

	IEnumerator WaitForCharacterGroundedImpl()
	{
		var robogo = handle.gameObject;
		var carrie = robogo.GetComponentInChildren<CharacterController>();
		while(carrie.velocity.magnitude > .01f)
		{
			yield return null;
		}
	}

	void RemoveMapMarkers()
	{
		var minimap = Hierarchy.GetComponentWithTag<MiniMap>();
		minimap.RemoveAllMarkers();
	}

	IEnumerator DoCutscene()
	{
		gameAlphaManager.RequestMode(this, HudAlphaManager.Mode.OnlyNotifiers);

		yield return new WaitForSeconds(1f);

		var playerInput = Hierarchy.GetComponentWithTag<PlayerInput>("Player");
		playerInput.Disable(this);

		var box = Hierarchy.GetComponentWithTag<Letterbox>("Letterbox");
		box.Show(1f);

		yield return cutScene.Play();

		// Waits one frame after the cutscene before the HUD is released and input is restored.
		yield return null;

		gameAlphaManager.ReleaseMode(this);

		FaderOnGUI.FadeIn(1f);
		box.Hide(1f);

		playerInput.Enable(this);

		// Places a minimap marker at the portal after RemoveMapMarkers cleared the earlier ones.
		Instantiate(minimapMarkerPrefab, entrance.transform.position, Quaternion.identity);
	}

	void OnDrawGizmosSelected()
	{
		if (entrance)
		{
			Gizmos.DrawWireSphere(entrance.transform.position, TRIGGER_RANGE);
		}
	}
}
