/*
 * While enabled, applies these inherited settings to the main camera of each CameraControl
 * reported by onCameraLoaded.
 */
using System;
using UnityEngine;

public class MysticalSpaceCameraSettings : SettingsScript
{
	void OnEnable()
	{
		GameEvents.onCameraLoaded.Subscribe( OnCameraLoaded );
	}

	void OnDisable()
	{
		GameEvents.onCameraLoaded.Unsubscribe( OnCameraLoaded );
	}

	void OnCameraLoaded(CameraControl cc)
	{
		Apply(cc.mainCamera);
	}
}
