/*
 * Player special move that plays the guillotine clip with camera obstruction culling disabled,
 * then blends it out over 0.4 s and restores culling. The first target, if it is a LivingEntity,
 * is kept for DoHit, ShowHitEffect and SlowDown, which all do nothing without one. DoHit deals 25
 * melee damage to its first child DamageCollider. ExtendSword and WithdrawSword move the sword
 * between its starting local pose and extendedTransform's.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLinq;

[AddComponentMenu(AddComponentMenuNames.SPECIAL_ATTACKS + " Guillotine")]
public class Guillotine : SpecialMove
{
	private const string PLAYER_ANIM = "special_OrbitalGuillotine";

	private const float DAMAGE = 25f;

	public GameObject sword;
	public Transform extendedTransform;

	private Vector3 originalPosition;
	private Vector3 originalScale;
	private LivingEntity target;

	public override LivingEntity primaryTarget { get { return target; } }

	protected override void Start()
	{
		base.Start();
		// Rest pose is recorded once; ExtendSword starts from it and WithdrawSword returns to it.
		originalPosition = sword.transform.localPosition;
		originalScale = sword.transform.localScale;
	}

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		target = targets.FirstOrDefault() as LivingEntity;
		return StartCoroutine(DoMove());
	}

	IEnumerator DoMove()
	{
		playerAnimation.CrossFade(PLAYER_ANIM);
		cameraObstructionFader.DisableCullToRobot(this);

		while (playerAnimation.isPlaying && playerAnimation[PLAYER_ANIM].normalizedTime < 1)
			yield return null;

		playerAnimation.Blend(PLAYER_ANIM, 0, 0.4f);
		yield return new WaitForSeconds(0.4f);
		playerAnimation.Stop(PLAYER_ANIM);

		cameraObstructionFader.EnableCullToRobot(this);
	}

	IEnumerator ExtendSword()
	{
		// Lerps over 0.1 s by timer progress, then snaps to the end pose, since the loop can end
		// before progress reaches 1.
		Timer t = new Timer(0.1f);
		while (t)
		{
			sword.transform.localPosition = Vector3.Lerp(originalPosition, extendedTransform.localPosition, t.progress);
			sword.transform.localScale = Vector3.Lerp(originalScale, extendedTransform.localScale, t.progress);
			yield return null;
		}
		sword.transform.localPosition = extendedTransform.localPosition;
		sword.transform.localScale = extendedTransform.localScale;
	}

	IEnumerator WithdrawSword()
	{
		// Withdrawing takes 0.2 s, twice as long as extending.
		Timer t = new Timer(0.2f);
		while (t)
		{
			sword.transform.localPosition = Vector3.Lerp(extendedTransform.localPosition, originalPosition, t.progress);
			sword.transform.localScale = Vector3.Lerp(extendedTransform.localScale, originalScale, t.progress);
			yield return null;
		}
		sword.transform.localPosition = originalPosition;
		sword.transform.localScale = originalScale;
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

	void ShowHitEffect()
	{
		CombatImpactEffects chie = player.GetComponentInChildren<CombatImpactEffects>();
		if (target != null && chie != null)
			chie.SpawnHitEffectRightFist();
	}

	IEnumerator SlowDown()
	{
		if (target != null)
		{
			// Time runs at a quarter speed for 0.5 s; the modifier is keyed by this component, so
			// the same key removes it.
			TimeManager.AddTimeModifier(this, 0.25f);
			Timer t = new Timer(0.5f, true);
			while (t)
				yield return null;
			TimeManager.RemoveTimeModifier(this);
		}
	}
}
