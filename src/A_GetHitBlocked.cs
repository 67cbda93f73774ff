/*
 * Plays a random blocked-hit reaction; hits that arrive while one is playing are ignored and are
 * not reported through OnBlocked.
 */
using UnityEngine;
using System.Collections;

public class A_GetHitBlocked : MonoBehaviour
{
	public Animation animator;
	public string[] hitAnimations;
	public CombatEvents combatEvents;
	
	private string currentHitAnimation;

	public bool isBusy { get { return !string.IsNullOrEmpty(currentHitAnimation); } }
	
	public void TakeHit(DamageInfo damageInfo)
	{
		if (isBusy)
			return;
		
		combatEvents.OnBlocked(damageInfo);

		StopCoroutine("DoTakeHit");
		StartCoroutine("DoTakeHit");
	}
	
	private IEnumerator DoTakeHit()
	{
		currentHitAnimation = Arrays.PickRandom(hitAnimations);
		
		AnimationState anis = animator[currentHitAnimation];
		anis.normalizedTime = 0f;
		animator.CrossFade(currentHitAnimation, 0.1f);
		
		// Waits until the clip stops or finishes one pass; clearing the name afterwards ends
		// isBusy.
		while (animator.IsPlaying(currentHitAnimation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		currentHitAnimation = null;
	}
}
