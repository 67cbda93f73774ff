/*
 * Sets up the camera and the opening sequence of a mission in response to two game events. When
 * the camera loads, it hard-cuts to the first-person view with the simulator ripple power and
 * raises OnCameraReady a frame later. When the player enters a scene, it moves the main camera to
 * the scene's portal-exit camera, drops the first-person rig onto the ground and switches to the
 * game ripple power. It then picks the mission's notification keys and runs FirstPersonPhase,
 * which shows notifications, pans out to a restricted third-person camera and starts the mission.
 * Scene entry uses camControl stored at camera load, so the camera must load first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManageCameraScripts : MonoBehaviour
{
	/// <summary>
	/// Stored by OnCameraLoaded; every later step reads it, so it must be set before the player
	/// enters a scene.
	/// </summary>
	private CameraControl		camControl;
	public LayerMask			groundMask;
    public Notifications.NotificationType notificationType;
    /// <summary>
    /// Inspector values are overwritten by SetNotificationKeys on each scene entry; key1 and key2
    /// are shown for every mission, key3 to key6 only for Mission1.
    /// </summary>
    public Missions.NotificationKey key1;
    public Missions.NotificationKey key2;
    public Missions.NotificationKey key3;
    public Missions.NotificationKey key4;
    public Missions.NotificationKey key5;
    public Missions.NotificationKey key6;
    private RobotHandle		    robot;

	/// <summary>
	/// PostRefract power while in the first-person simulator view; OnPlayerEnteredScene replaces it
	/// with rippleCamPowerGame.
	/// </summary>
	public float rippleCamPowerSimulator = 50.0f;
	public float rippleCamPowerGame = 5.0f;

	void OnEnable()
	{
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
	}

	void OnDisable()
	{
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
	}

	// called on shatterdome start
	//
	void OnCameraLoaded(CameraControl c)
	{
		Debug.Log(Time.frameCount + " switching to FPS");

		// hard cut first person angle
		camControl = c;

		FirstPersonCameraControl  fcam = c.GetComponentInChildren<FirstPersonCameraControl>();
		c.GetComponentInChildren<PostRefract>().power = rippleCamPowerSimulator;

		c.HardCut(fcam);

		StartCoroutine("SendReady");
	}

    // for that one frame.
    IEnumerator SendReady()
    {
        // Raises OnCameraReady on the frame after HardCut rather than the same frame.
        yield return null;
        GameEvents.OnCameraReady(camControl);
    }

	// called on camera.
	//
	void OnPlayerEnteredScene(RobotHandle h, BundleLoader.BundleHandle sceneHandle)
	{
		robot = h;

		// move 1st person camera to portal position
		Transform t = Hierarchy.FindTagged(sceneHandle.sceneContent.transform, "PortalExit");
		// The scene content needs a PortalExit-tagged object with a PortalExit component and a
		// child Camera, whose pose the main camera takes.
		PortalExit p = t.GetComponentInChildren<PortalExit>();
		Camera lookCam = p.GetComponentInChildren<Camera>();
		FirstPersonCameraControl fCam = camControl.GetComponentInChildren<FirstPersonCameraControl>();

		// start in correct position
		fCam.target.parent.parent = camControl.mainCamera.transform;
		camControl.mainCamera.transform.position = lookCam.transform.position;
		camControl.mainCamera.transform.rotation = lookCam.transform.rotation;

		camControl.GetComponentInChildren<PostRefract>().power = rippleCamPowerGame;

		// snap to ground
		RaycastHit hit;
		if (Physics.Raycast(
			fCam.target.parent.position,	// origin
			-Vector3.up,						// direction
			out hit,						// result
			1000f,							// dist
			groundMask))					// mask
		{
			CharacterController cc = fCam.target.parent.GetComponentInChildren<CharacterController>();

			Vector3 pos = fCam.target.parent.position;
			// The rig's y becomes hit y plus 0.1 plus half the controller height, e.g. ground at 2
			// with height 1.8 gives 2 + 0.1 + 0.9 = 3.0.
			pos.y = hit.point.y + 0.1f + cc.height / 2.0f;
			Debug.DrawLine(fCam.target.parent.position, pos, Color.yellow, 10f);
			fCam.target.parent.position = pos;
		}
		else
		{
			// With no hit the rig keeps the portal height and only an error is logged.
			Debug.LogError("no surface!");
		}

		// Detaching leaves the rig at its placed pose so later camera moves no longer drag it
		// along.
		fCam.target.parent.parent = null;
		GameEvents.OnCameraPositioned(camControl);

		// fire start of game event
		Coroutines.Run(FirstPersonPhase());
		// FirstPersonPhase reads key1 only after its first one-second wait, by which time these
		// keys are set.
		SetNotificationKeys();
	}

    private void SetNotificationKeys()
    {
        // Missions 2 to 5 get two keys and empty for the rest; an unknown mission type gets all
        // empty.
        switch (CurrentMission.missionType) // set different keys for notifications based on mission to show
        {
            case Missions.MissionType.Mission1: // mission 1 has extra notifications
                key1 = Missions.NotificationKey.notification_mission_1_00;
                key2 = Missions.NotificationKey.notification_mission_1_01;
                key3 = Missions.NotificationKey.notification_mission_1_02;
                key4 = Missions.NotificationKey.notification_mission_1_03;
                key5 = Missions.NotificationKey.notification_mission_1_04;
                key6 = Missions.NotificationKey.notification_mission_1_05;
                break;
            case Missions.MissionType.Mission2:
                key1 = Missions.NotificationKey.notification_mission_2_00;
                key2 = Missions.NotificationKey.notification_mission_2_01;
                key3 = Missions.NotificationKey.empty;
                key4 = Missions.NotificationKey.empty;
                key5 = Missions.NotificationKey.empty;
                key6 = Missions.NotificationKey.empty;
                break;
            case Missions.MissionType.Mission3:
                key1 = Missions.NotificationKey.notification_mission_3_00;
                key2 = Missions.NotificationKey.notification_mission_3_01;
                key3 = Missions.NotificationKey.empty;
                key4 = Missions.NotificationKey.empty;
                key5 = Missions.NotificationKey.empty;
                key6 = Missions.NotificationKey.empty;
                break;
            case Missions.MissionType.Mission4:
                key1 = Missions.NotificationKey.notification_mission_4_00;
                key2 = Missions.NotificationKey.notification_mission_4_01;
                key3 = Missions.NotificationKey.empty;
                key4 = Missions.NotificationKey.empty;
                key5 = Missions.NotificationKey.empty;
                key6 = Missions.NotificationKey.empty;
                break;
            case Missions.MissionType.Mission5:
                key1 = Missions.NotificationKey.notification_mission_5_00;
                key2 = Missions.NotificationKey.notification_mission_5_01;
                key3 = Missions.NotificationKey.empty;
                key4 = Missions.NotificationKey.empty;
                key5 = Missions.NotificationKey.empty;
                key6 = Missions.NotificationKey.empty;
                break;
            default:
                key1 = Missions.NotificationKey.empty;
                key2 = Missions.NotificationKey.empty;
                key3 = Missions.NotificationKey.empty;
                key4 = Missions.NotificationKey.empty;
                key5 = Missions.NotificationKey.empty;
                key6 = Missions.NotificationKey.empty;
                break;
        }
    }

	IEnumerator FirstPersonPhase()
	{
		// wait a moment
		yield return new WaitForSeconds(1f);

        // show first notification
        Notifications nono = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();
        yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key1), notificationType, 4f);
        yield return new WaitForSeconds(1f); // wait because i cant queue the second notification
        // Unlike the first, this message is not awaited; the fixed two-second wait that follows
        // takes its place.
        nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key2), notificationType, 3f);
        yield return new WaitForSeconds(2.0f); //wait between notification and camera pan out

		yield return Coroutines.Run(PanOut());
        // Mission1 shows four more messages in turn, each awaited; other missions just wait five
        // seconds.
        if (CurrentMission.missionType == Missions.MissionType.Mission1) // if mission 1 show more notifications
        {
            yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key3), notificationType, 4f);
            yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key4), notificationType, 4f);
            yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key5), notificationType, 4f);
            yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key6), notificationType, 4f);
        }
        else
        {
            yield return new WaitForSeconds(5.0f); // wait before the timer starts
        }
        // Input is disabled with this as owner and re-enabled with the same owner one frame after
        // OnGameStart is broadcast.
        robot.gameObject.GetComponentInChildren<PlayerInput>().Disable(this);
        yield return new WaitForSeconds(1.0f); //brief pause while camera transition 

		GameEvents.OnBeginMission(CurrentMission.missionType);
		// DontRequireReceiver lets the broadcast pass silently when nothing under the robot
		// handles OnGameStart.
		robot.gameObject.BroadcastMessage("OnGameStart", SendMessageOptions.DontRequireReceiver);
        yield return null;
		robot.gameObject.GetComponentInChildren<PlayerInput>().Enable(this);
	}

	IEnumerator PanOut()
	{
		Camera3rdPersonRestricted c3rd = camControl.GetComponentInChildren<Camera3rdPersonRestricted>();
		CameraFixedPosition cfixed = camControl.GetComponentInChildren<CameraFixedPosition>();

		// pan out over 2 ses
		c3rd.enabled = true;
		// The fixed camera takes the main camera's current pose before the hard cut, so the view
		// does not jump and the crossfade starts from where the player stood.
		cfixed.position = camControl.mainCamera.transform.position;
		cfixed.rotation = camControl.mainCamera.transform.rotation;
		camControl.HardCut(cfixed);

		GameEvents.OnCameraReleased(camControl);

		// wait for restrictions
		yield return null;

		// Blends into the third-person camera over two seconds with ease-out; FirstPersonPhase
		// waits on this whole coroutine.
		yield return camControl.CrossFade(c3rd, 2f, EasingType.easeOut);
	}
}
