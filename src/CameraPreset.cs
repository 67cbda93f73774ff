/*
 * Serializable holder for a camera setup of position, rotation as a Vector3 and field of view; the
 * parameterless constructor zeroes all three.
 */
using UnityEngine;

[System.Serializable]
public class CameraPreset {
	public Vector3 position;
	public Vector3 rotation;
	public float fov;

	public CameraPreset(){
		position = Vector3.zero;
		rotation = Vector3.zero;
		fov = 0f;
	}

	public CameraPreset(Vector3 position, Vector3 rotation, float fieldOfView){
		this.position = position;
		this.rotation = rotation;
		fov = fieldOfView;
	}
}
