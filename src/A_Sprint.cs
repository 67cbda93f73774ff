/*
 * Fades a sprint clip's weight in and out as sprinting is switched on or off, and keeps
 * sprintMagnitude equal to the weight last requested.
 */
using UnityEngine;
using System.Collections;

public class A_Sprint : MonoBehaviour
{
	private const float BLEND_DURATION = 0.1f;
	
	public Animation animator;
	public string sprintAnimation;
	public string movementAnimation;
	
	public float toSprintDuration = 1f;
	
	public float sprintMagnitude { get; private set; }
	
	private bool sprinting = false;
	
	protected void Update()
	{
		if (sprinting)
		{
			AnimationState moveState = animator[movementAnimation];
			AnimationState sprintState = animator[sprintAnimation];
			// Holding the sprint clip at the movement clip's normalized time keeps the two cycles
			// in step while they blend.
			sprintState.normalizedTime = moveState.normalizedTime;
		}
	}
	
	public void SetSprinting(bool sprinting)
	{
		if (this.sprinting != sprinting)
		{
			this.sprinting = sprinting;
			
			StopCoroutine("ToSprint");
			if (sprinting)
				StartCoroutine("ToSprint", 1f);
			else
				StartCoroutine("ToSprint", 0f);
		}
	}
	
	private IEnumerator ToSprint(float value)
	{
		float start = sprintMagnitude;
		// The duration is proportional to the change left: going from 0.25 to 1 with
		// toSprintDuration 1 takes 0.75 s.
		float duration = Mathf.Abs(value - start) * toSprintDuration;
		
		Timer t = new Timer(duration);		
		while (t)
		{
			float val = Mathf.Lerp(start, value, t.progress);
			SetSprintMagnitude(val);
			yield return null;
		}
		
		SetSprintMagnitude(value);
	}
	
	private void SetSprintMagnitude(float value)
	{
		// Each step also fades over BLEND_DURATION, so the visible weight lags slightly behind the
		// stored value.
		animator.Blend(sprintAnimation, value, BLEND_DURATION);
		sprintMagnitude = value;
	}
	
	public void Stop()
	{
		SetSprinting(false);
	}
}
