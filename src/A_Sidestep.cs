/*
 * Plays a left or right sidestep clip and stays busy until it finishes or StopSidestep cuts it
 * short; both paths fade the clip out over 0.1 s. canInterrupt is set from outside through
 * SetSidestepInterruptable and cleared whenever the sidestep ends.
 */
using UnityEngine;
using System.Collections;

public class A_Sidestep : BaseAction
{
	protected const float BLEND_IN_DURATION = 0.15f;
	protected const float BLEND_OUT_DURATION = 0.4f;
	
	public Animation animator;
	public string sidestep_Right;
	public string sidestep_Left;

	private string currentAnimation;
	
	public bool isBusy { get { return !string.IsNullOrEmpty(currentAnimation); } }
	
	public void Sidestep(int direction)
	{
		// Zero means no sidestep; new requests are also ignored while one is playing.
		if (direction == 0)
			return;
		
		if (isBusy)
			return;
		
		StopCoroutine("DoSidestep");
		StartCoroutine("DoSidestep", direction);
	}
	
	public void StopSidestep()
	{
		StopCoroutine("DoSidestep");
		
		if (!string.IsNullOrEmpty(currentAnimation))
		{
			animator.Blend(currentAnimation, 0, 0.1f);
		}
		
		currentAnimation = null;
		canInterrupt = false;
	}
	
	public bool canInterrupt { get; private set; }
	
	public void SetSidestepInterruptable()
	{
		canInterrupt = true;
	}

	private IEnumerator DoSidestep(int direction)
	{
		// Only 1 selects the right clip; every other nonzero value plays the left one.
		currentAnimation = direction == 1 ? sidestep_Right : sidestep_Left;
		
		AnimationState anis = animator[currentAnimation];
		anis.normalizedTime = 0f;
		animator.CrossFade(currentAnimation, 0.05f);
		
		while (animator.IsPlaying(currentAnimation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		animator.Blend(currentAnimation, 0, 0.1f);
		currentAnimation = null;
		canInterrupt = false;
	}
}
