/*
 * Stores the CameraControl passed by the camera-loaded event. When the player exits a scene, it
 * moves that main camera onto the camera under the scene's "PortalExit"-tagged object, sets the
 * PostRefract power, and then raises the camera-positioned event. OnCameraLoaded must have run
 * before an exit, or camControl is still null.
 */
using UnityEngine;

public class ManageCameraScriptsOnExit : MonoBehaviour {

	private CameraControl camControl;
	public LayerMask groundMask;
	public float rippleCamPowerSimulator = 50f;

	void Awake(){
		
	}

	void OnEnable(){
		GameEvents.onPlayerExitScene.Subscribe (OnPlayerExitScene);
		GameEvents.onCameraLoaded.Subscribe (OnCameraLoaded);
	}

	void OnDisable(){
		GameEvents.onPlayerExitScene.Unsubscribe (OnPlayerExitScene);
		GameEvents.onCameraLoaded.Unsubscribe (OnCameraLoaded);
	}

	void OnCameraLoaded(CameraControl c){
		camControl = c;
	}

	void OnPlayerExitScene(RobotHandle h, BundleLoader.BundleHandle sceneHandle){
		Transform t = Hierarchy.FindTagged (sceneHandle.sceneContent.transform, "PortalExit");
		PortalExit p = t.GetComponentInChildren<PortalExit> ();
		Camera c = p.GetComponentInChildren<Camera> ();
		
		FirstPersonCameraControl firstPersonCam = camControl.GetComponentInChildren<FirstPersonCameraControl>();
		// The first-person target's grandparent is parented to the main camera so that it follows
		// the camera's jump. It is detached again after the move and keeps its new world pose.
		firstPersonCam.target.parent.parent = camControl.mainCamera.transform;
		
		camControl.mainCamera.transform.position = c.transform.position;
		camControl.mainCamera.transform.rotation = c.transform.rotation;

		camControl.GetComponentInChildren<PostRefract> ().power = rippleCamPowerSimulator;

		firstPersonCam.target.parent.parent = null;
		GameEvents.OnCameraPositionedAfterExit (camControl);
	}
}
