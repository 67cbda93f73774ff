/*
 * Player special move that plays the headwrecker clip and blends it out over 0.2 s once it ends,
 * turning camera obstruction culling off for the duration when a fader is assigned. The first
 * target, if it is a LivingEntity, is kept so that DoHit can deal 25 melee damage to its first
 * child DamageCollider and SlowDown can scale time to 0.25 for 0.5 s; both do nothing without a
 * target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLinq;

[AddComponentMenu(AddComponentMenuNames.SPECIAL_ATTACKS + " Headwrecker")]
public class Headwrecker : SpecialMove
{
	private const string PLAYER_ANIM = "special_headwrecker";

	private const float DAMAGE = 25f;

	private LivingEntity target;

	public override LivingEntity primaryTarget { get { return target; } }

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		target = targets.FirstOrDefault() as LivingEntity;
		return StartCoroutine(DoMove());
	}
	
	IEnumerator DoMove()
	{
		playerAnimation.CrossFade(PLAYER_ANIM);
		// Checked here and again at the end, so the move still runs with no fader assigned.
		if (cameraObstructionFader)
			cameraObstructionFader.DisableCullToRobot(this);

		while (playerAnimation.isPlaying && playerAnimation[PLAYER_ANIM].normalizedTime < 1)
			yield return null;

		playerAnimation.Blend(PLAYER_ANIM, 0, 0.2f);
		yield return new WaitForSeconds(0.2f);
		playerAnimation.Stop(PLAYER_ANIM);

		if (cameraObstructionFader)
			cameraObstructionFader.EnableCullToRobot(this);
	}

	void DoHit()
	{
		if (target != null)
		{
			DamageCollider collider = target.GetComponentInChildren<DamageCollider>();
			if (collider != null)
				collider.TakeDamage(new DamageInfo(player.gameObject,
													DamageType.MELEE,
													DAMAGE,
													true));
		}
	}

	IEnumerator SlowDown()
	{
		if (target != null)
		{
			TimeManager.AddTimeModifier(this, 0.25f);
			Timer t = new Timer(0.5f, true);
			while (t)
				yield return null;
			TimeManager.RemoveTimeModifier(this);
		}
	}
}
