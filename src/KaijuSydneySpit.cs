/*
 * Enemy special attack that plays a spit-start clip and then the goo clip from its beginning,
 * keeping isBusy true until the goo clip ends. The OnSpitStart, OnSpitGoo and OnSpitEnd handlers
 * act only while busy: they forward sounds to kaijuSounds, start and stop the shooter, and switch
 * focus back on. DoHit deals 20 acid damage within range, and Deactivate stops everything and
 * restores focus.
 */
using UnityEngine;
using SLinq;
using System.Collections;
using System.Collections.Generic;

public class KaijuSydneySpit : A_EnemySpecialAttack
{
	private const string ANIM_START = "special_spit_start";
	private const string ANIM_GOO = "special_spit_goo";

	private const float DAMAGE = 20;

	private bool _isBusy = false;

	public ShootPhysicsBalls shooter;

	private LivingEntity target;

	public KaijuSounds kaijuSounds;
	public EnemySpecialMoveManager specialMoveManager;

	public A_Focus focusAction;

	// It is important that new specials returns true before they finish executing, it can take a while before the behaviour is reevaluated
	public override bool isBusy { get { return _isBusy; } protected set { _isBusy = value; } }

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		// No target is kept from Activate; DoHit asks specialMoveManager for one when the hit
		// lands.
		target = null;
		return StartCoroutine("DoMove");
	}

	public override void Deactivate()
	{
		StopCoroutine("DoMove");
		animator.Blend(ANIM_START, 0, 0.1f);
		animator.Blend(ANIM_GOO, 0, 0.1f);
		isBusy = false;
		focusAction.enabled = true;
		shooter.Stop();
	}

	IEnumerator DoMove()
	{
		AnimationState anis = animator[ANIM_START];
		anis.normalizedTime = 0;
		animator.CrossFade(ANIM_START);
		isBusy = true;
		while (animator.isPlaying && animator[ANIM_START].normalizedTime < 1)
			yield return null;
		
		// The start clip drops to zero weight at once, with no fade, before the goo clip plays.
		animator.Blend(ANIM_START, 0, 0);

		anis = animator[ANIM_GOO];
		anis.normalizedTime = 0;
		animator.Play(ANIM_GOO);
		while (animator.isPlaying && animator[ANIM_GOO].normalizedTime < 1)
			yield return null;
		
		animator.Blend(ANIM_GOO, 0, 0.2f);
		isBusy = false;
	}

    void DoHit()
    {
		target = specialMoveManager.GetTargetsForSpecialMove(this).FirstOrDefault() as LivingEntity;
		if (target != null)
		{
			DamageCollider collider = target.GetComponentInChildren<DamageCollider>();
			bool inRange = range.InRange(owner.transform.position, target.transform.position);
            if (collider != null && inRange)
                collider.TakeDamage(new DamageInfo(owner.gameObject,
                                                    DamageType.ACID,
                                                    DAMAGE,
													false));
        }
    }

	void DisableFocus()
	{
		// Turned off here and back on by OnSpitEnd or Deactivate.
		focusAction.enabled = false;
	}
	
	private void OnSpitStart()
	{
		if (!isBusy)
			return;

		kaijuSounds.SendMessage("OnSpitStart");
	}
	
	private void OnSpitGoo()
	{
		if (!isBusy)
			return;

		shooter.Shoot();

		kaijuSounds.SendMessage("OnSpitGoo");
	}

	private void OnSpitEnd()
	{
		if (!isBusy)
			return;

		shooter.Stop();
		focusAction.enabled = true;
	}
}
