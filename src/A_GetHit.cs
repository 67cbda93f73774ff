/*
 * Plays a hit reaction for each TakeHit and restarts any reaction already in progress. It reports
 * the damage through combatEvents and picks a clip for the damage's attack direction, or else a
 * generic one. It stays busy until that clip ends.
 */
using UnityEngine;
using System.Collections;
using System;

public class A_GetHit : MonoBehaviour
{
	[Serializable]
	public class AttackDirectionHitAnim
	{
		public string[] animations;
		public AttackDirection attackDir;
	}
	
	public Animation animator;
	public string[] hitAnimations;
	public AttackDirectionHitAnim[] directionalHitAnims;
	public CombatEvents combatEvents;
	
	private string currentHitAnimation;
	
	public bool isBusy { get { return !string.IsNullOrEmpty(currentHitAnimation); } }

	public void TakeHit(DamageInfo damageInfo)
	{
		StopCoroutine("DoTakeHit");
		StartCoroutine("DoTakeHit", damageInfo);
	}

	private IEnumerator DoTakeHit(DamageInfo damageInfo)
	{
		combatEvents.OnDamageReceived(damageInfo);
		
		currentHitAnimation = null;
		
		// The loop does not break, so when several entries share a direction the last one supplies
		// the clip.
		foreach (AttackDirectionHitAnim ha in directionalHitAnims)
		{
			if (ha.attackDir == damageInfo.attackDirection)
			{
				currentHitAnimation = Arrays.PickRandom(ha.animations);
			}
		}
		
		// No matching entry leaves the field null, which falls back to the generic hitAnimations.
		if (currentHitAnimation == null)
		{
			currentHitAnimation = Arrays.PickRandom(hitAnimations);
		}
		
		AnimationState anis = animator[currentHitAnimation];
		anis.normalizedTime = 0f;
		animator.CrossFade(currentHitAnimation, 0.1f);
		
		while (animator.IsPlaying(currentHitAnimation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		currentHitAnimation = null;
	}
	
	private IEnumerator TimeStop()
	{
		TimeManager.RemoveTimeModifier(this);
		TimeManager.AddTimeModifier(this, 0f);
		Timer t = new Timer(.3f, true);
		while (t)
		{
			yield return null;
		}
		
		TimeManager.RemoveTimeModifier(this);
	}
}
