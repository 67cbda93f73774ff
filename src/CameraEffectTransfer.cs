/*
 * Whenever the camera-positioned event fires while this is enabled, moves every listed effect
 * object under the main camera's transform.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Camera script for applying particle effects to the camera
/// </summary>
public class CameraEffectTransfer : MonoBehaviour {
	
	public List<GameObject> effectObjects;
	
	void OnEnable(){
		GameEvents.onCameraPositioned.Subscribe(OnCameraPositioned);
	}

	void OnDisable() {
		GameEvents.onCameraPositioned.Unsubscribe(OnCameraPositioned);
	}

	void OnCameraPositioned(CameraControl ctrl){
		foreach(GameObject effect in effectObjects){
			// Reparenting keeps each effect's world position.
			effect.transform.parent = ctrl.mainCamera.transform;
			
			// Only standalone missions snap effects onto the camera's origin and orientation.
			if(LevelInfo.isStandaloneMission){
				effect.transform.localPosition = Vector3.zero;
				effect.transform.localRotation = Quaternion.identity;
			}
		}
	}
}
