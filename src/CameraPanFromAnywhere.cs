/*
 * Camera script that, when moving starts, snapshots the origin and destination poses and runs a
 * coroutine easing between them over duration seconds. GetPositionAndLookVector reports the
 * current interpolated pose, and field of view is left unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera pan from anywhere.
/// 
/// This camera script will generate a pan from a given point/orientation
/// to a destination point/rotation.
/// </summary>
public class CameraPanFromAnywhere : CameraScript {

	public bool panning {get; private set;}

	public Transform origin;
	public Transform destination;
	public float duration = 3f;

	protected Vector3 startPosition;
	protected Vector3 destPosition;
	protected Vector3 currentPosition;
	protected Quaternion startRotation;
	protected Quaternion destRotation;
	protected Quaternion currentRotation;

	public override void OnStartMoving(){
		base.OnStartMoving();
		// Poses are copied here, so moving origin or destination later does not affect a running
		// pan.
		startPosition = origin.position;
		startRotation = origin.rotation;
		destPosition = destination.position;
		destRotation = destination.rotation;
		StartCoroutine("PanToTarget");
	}
	
	public override void OnStopMoving(){
		base.OnStopMoving();
		StopCoroutine("PanToTarget");
	}

	IEnumerator PanToTarget(){
		panning = true;
		currentPosition = startPosition;
		currentRotation = startRotation;
		Timer timer = new Timer(duration);
		while(timer){
			// Time progress is passed through an ease-in-out curve before both lerps, so position
			// and rotation move together.
			float ease = EasingFunction.easeInOut.Ease(timer.progress);
			currentPosition = Vector3.Lerp(startPosition, destPosition, ease);
			currentRotation = Quaternion.Lerp(startRotation, destRotation, ease);
			yield return null;
		}
		// Snaps to the exact destination because the last eased frame may stop short of progress
		// 1.
		currentPosition = destPosition;
		currentRotation = destRotation;
		panning = false;
	}
	
	public override void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up)
	{
		pos = currentPosition;
		forward = currentRotation * Vector3.forward;
		up = currentRotation * Vector3.up;
	}

	public override void GetFieldOfView(ref float fov)
	{
	}
}
