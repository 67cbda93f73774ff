/*
 * A camera script that blends from an origin transform to a destination transform over the shot
 * duration, optionally interpolating the field of view. OnStartMoving copies any override
 * transforms onto origin and destination, snapshots the start and end poses, and starts the
 * coroutine. The coroutine re-reads both transforms every frame, so it follows a moving
 * destination. Position and FOV queries report the current blended values. When a target is set,
 * the camera faces it instead of using the blended rotation.
 */
using UnityEngine;
using System.Collections;

public class CameraPanToTarget : TargetedCameraScript
{
	public Transform origin;
	public Transform destination;
	
	protected Vector3 startPosition;
	protected Vector3 destPosition;
	protected Vector3 currentPosition;
	
	protected Quaternion startRotation;
	protected Quaternion destRotation;
	protected Quaternion currentRotation;
	
	public bool forceWorldUp;
	
	public bool zoom;
	public float startFov = 60f;
	public float destFov = 60f;
	private float currentFov;
	
	public Transform overrideStartPos = null;
	public Transform overrideEndPos = null;
	
	[HideInInspector]
	public bool panning = false;
	
	public override void OnStartMoving()
	{
		if (overrideStartPos != null)
		{
			origin.position = overrideStartPos.position;
			origin.rotation = overrideStartPos.rotation;
		}
		if (overrideEndPos != null)
		{
			destination.position = overrideEndPos.position;
			destination.rotation = overrideEndPos.rotation;
		}
		base.OnStartMoving();
		
		startPosition = origin.position;
		startRotation = origin.rotation;
		
		// Without a destination, the pose stays at the origin and the coroutine just waits one
		// frame and ends.
		if (destination == null)
		{
			destPosition = startPosition;
			destRotation = startRotation;
		}
		else
		{
			destPosition = destination.position;
			destRotation = destination.rotation;
		}
		
		currentFov = startFov;
		currentPosition = startPosition;
		currentRotation = startRotation;
		
		StartCoroutine("PanToTarget");
	}
	
	public override void OnStopMoving()
	{
		base.OnStopMoving();
		StopCoroutine("PanToTarget");
	}
	
	private IEnumerator PanToTarget()
	{
		currentPosition = startPosition;
		currentRotation = startRotation;
		currentFov = startFov;
		
		// Only move the camera if there is a destination (because we're hardcutting before the target becomes enabled)
		if (destination != null)
		{
			var timer = new Timer(duration);
			while (timer)
			{
				// Track the destination transform so we can easily follow things that move
				startPosition = origin.transform.position;
				startRotation = origin.transform.rotation;
				destPosition = destination.transform.position;
				destRotation = destination.transform.rotation;
				
				// SmoothStep eases both ends of the move. At a quarter of the duration, ease is
				// about 0.16; at half, it is 0.5.
				var ease = Mathf.SmoothStep(0.0f, 1.0f, timer.progress);
				currentPosition = Vector3.Lerp(startPosition, destPosition, ease);
				currentRotation = Quaternion.Lerp(startRotation, destRotation, ease);
				// When zoom is off, currentFov stays at startFov for the whole shot.
				if (zoom)
					currentFov = Mathf.Lerp(startFov, destFov, ease);
				
				yield return null;
			}
		}
		else
		{
			yield return null;
		}
	}
	
	public override void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up)
	{
		pos = currentPosition;
		
		if (target != null)
			forward = (target.position - currentPosition).normalized;
		else
		{
			forward = currentRotation * Vector3.forward;
		}
		
		// Up always follows the blended rotation, even when forward is aimed at the target.
		up = currentRotation * Vector3.up;
	}
	
	public override void GetFieldOfView(ref float fov)
	{
		fov = currentFov;
	}
}
