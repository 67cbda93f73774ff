/*
 * Blends a block animation to full weight when blocking starts; stopping runs a coroutine that
 * fades the weight down and stops the clip once the weight is nearly zero.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Simple blocking behaviour
/// </summary>
public class A_Block : BaseAction {
	
	public string blockAnimation;
	public Animation animator;

	protected const float BLEND_IN_DURATION = 0.15f;
	protected const float BLEND_OUT_DURATION = 0.4f;
	
	public bool isBusy {
		get {
			// Reports busy whether or not a block is active.
			return true;
		}
	}
	
	public void StartBlock()
	{
		// Cancels any pending fade-out so it cannot stop the clip right after a quick re-block.
		StopCoroutine("FadeOutBlock");
		animator.Blend(blockAnimation, 1f, BLEND_IN_DURATION);
	}
	
	public void StopBlock()
	{
		StopCoroutine("FadeOutBlock");
		StartCoroutine("FadeOutBlock");
	}
	
	IEnumerator FadeOutBlock() {
		AnimationState aState = animator[blockAnimation];

		animator.Blend(blockAnimation, 0f, BLEND_OUT_DURATION);
		while(aState.weight > 0.001f) yield return null;
		
		animator.Stop(blockAnimation);
		yield break;
	}
}
