/*
 * Turns rootTransform towards a requested direction, either at once or by slerping a slerpSpeed
 * times deltaTime fraction per call, optionally flattened onto the horizontal plane.
 */
using UnityEngine;

public class A_Focus : MonoBehaviour
{
	private const float THRESHOLD = 0.01f;
	private const float BLEND_DURATION = 0f;
	
	public Transform rootTransform;
	
	public Animation animator;
	public string turnLeftAnimation;
	public string turnRightAnimation;
	
	public bool flattenY = true;
	public bool instantly = false;
	
	public float slerpSpeed = 3f;
	
	public void LookInDirection(Vector3 direction)
	{
		if (!enabled)
			return;
		
		// Directions shorter than 0.01 are ignored.
		if (direction.sqrMagnitude < 0.0001f)
			return;
		
		Vector3 slerped = instantly ? direction : Vector3.Slerp(rootTransform.forward, direction, slerpSpeed * Time.deltaTime);
		
		if (flattenY)
			slerped.y = 0;
		
		// The side test uses the raw direction against the current right vector; within plus or
		// minus THRESHOLD the target counts as straight ahead and Stop is called.
		float dot = Vector3.Dot(rootTransform.right, direction.normalized);

		rootTransform.forward = slerped;
		
		if (dot > THRESHOLD)
		{
		}
		else if (dot < -THRESHOLD)
		{
		}
		else
		{
			Stop();
		}
	}
	
	public void Stop()
	{
	}
}
