/*
 * Fakes scene startup: one frame after start it fires camera-released, and one frame later it
 * fires player-entered-scene with a handle wrapping playerObject and no scene bundle.
 */
using UnityEngine;
using System.Collections;

public class DebugForceTriggerEvents : MonoBehaviour 
{
	public CameraControl cameraControl;
	public GameObject playerObject;
	
	IEnumerator Start()
	{
		yield return null;
		
		GameEvents.OnCameraReleased(cameraControl);
		
		yield return null;
		
		RobotHandle handle = new RobotHandle{gameObject = playerObject};
		
		GameEvents.OnPlayerEnteredScene(handle, null);
	}
}
