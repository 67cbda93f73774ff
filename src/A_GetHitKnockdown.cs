/*
 * Plays a knockdown clip followed at once by a standup clip, then fades out over 0.2 s. isBusy
 * stays true across both clips, and new hits are ignored until the standup ends.
 */
using UnityEngine;
using System.Collections;

public class A_GetHitKnockdown : MonoBehaviour
{
	public Animation animator;
	public string knockdownAnimation;
	public string standupAnimation;

	private string currentHitAnimation;
	
	public bool isBusy { get { return !string.IsNullOrEmpty(currentHitAnimation); } }

	public void TakeHit(DamageInfo damageInfo)
	{
		if (isBusy)
			return;
		
		StopCoroutine("DoTakeHit");
		StartCoroutine("DoTakeHit", damageInfo);
	}
	
	private IEnumerator DoTakeHit(DamageInfo damageInfo)
	{
		currentHitAnimation = knockdownAnimation;
		
		AnimationState anis = animator[currentHitAnimation];
		anis.normalizedTime = 0f;
		animator.CrossFade(currentHitAnimation, 0.1f);
		
		while (animator.IsPlaying(currentHitAnimation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		currentHitAnimation = standupAnimation;
		
		anis = animator[currentHitAnimation];
		anis.normalizedTime = 0f;
		// A zero crossfade switches to the standup as soon as the knockdown pass completes.
		animator.CrossFade(currentHitAnimation, 0f);
		
		while (animator.IsPlaying(currentHitAnimation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}

		animator.Blend(currentHitAnimation, 0, 0.2f);
		currentHitAnimation = null;
	}
}
