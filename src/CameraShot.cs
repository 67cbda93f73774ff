/*
 * Serializable settings for one camera shot: the camera script to use, its easing, how and how
 * quickly it cuts in, its length, and optional black screens and fades at its start and end.
 */
using UnityEngine;

[System.Serializable]
public class CameraShot
{
	public CameraScript cameraScript;
	public EasingType easingType;
	
	public bool startOnBlack = false;
	public bool endOnBlack = false;
	
	public int layer = 4;
	public CameraCutType cutType = CameraCutType.hardcut;
	public float cutDuration = 0.5f;
	
	public float shotDuration = 2.0f;
	
	public float blackTimeStart = 0.1f;
	public float blackTimeEnd = 0.1f;
	
	public float fadeTimeStart = 0.5f;
	public float fadeTimeEnd = 0.5f;
}
