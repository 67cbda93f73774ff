/*
 * Stores the main camera transform whenever the camera-positioned event fires, and listens only
 * while enabled. Update returns early until a transform is stored.
 */
using UnityEngine;

public class LightbeamFollowCamera : MonoBehaviour {

	Transform cameraTrans;

	void OnEnable()
	{
		GameEvents.onCameraPositioned.Subscribe(OnCamPositioned);
	}

	void OnDisable()
	{
		GameEvents.onCameraPositioned.Unsubscribe(OnCamPositioned);
	}

	void OnCamPositioned(CameraControl camControl)
	{
		cameraTrans = camControl.mainCamera.transform;
	}

	void Update()
	{
		if (cameraTrans == null)
		{
			return;
		}
	}
}
