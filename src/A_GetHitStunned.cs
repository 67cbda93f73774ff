/*
 * Plays one stunned clip per hit and fades it out over 0.1 s; TakeHit is ignored while that clip
 * is playing.
 */
using UnityEngine;
using System.Collections;

public class A_GetHitStunned : MonoBehaviour
{
	public Animation animator;
	public string stunnedAnimation;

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
		currentHitAnimation = stunnedAnimation;
		
		AnimationState anis = animator[currentHitAnimation];
		anis.normalizedTime = 0f;
		animator.CrossFade(currentHitAnimation, 0.1f);
		
		// The wait stops when the clip stops or reaches one full pass, whichever comes first.
		while (animator.IsPlaying(currentHitAnimation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		animator.Blend(currentHitAnimation, 0, 0.1f);
		currentHitAnimation = null;
	}
}
