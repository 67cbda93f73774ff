using UnityEngine;
using SLinq;
using System.Collections;
using System.Collections.Generic;

/*
Used by the Leatherback Snake. In this attack, the electrical sacks on the back discharge all at once, sending a concussive pulse outward.
The pulse damages the target only if it is within range.
*/
public class KaijuLeatherbackElectric : A_EnemySpecialAttack
{
	private const string PLAYER_ANIM = "special_electric";

    private const float DAMAGE = 20.0f;

	private bool _isBusy = false;

	private LivingEntity target;

	public EnergyPulseAttackEffect pulseEffect;
	public KaijuSounds kaijuSounds;

	// It is important that new specials returns true before they finish executing, it can take a while before the behaviour is reevaluated
	public override bool isBusy { get { return _isBusy; } protected set { _isBusy = value; } }

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		target = targets.FirstOrDefault() as LivingEntity;
		return StartCoroutine("DoMove");
	}

	public override void Deactivate()
	{
		StopCoroutine("DoMove");
		pulseEffect.Deactivate();
		animator.Blend(PLAYER_ANIM, 0, 0.1f);
		isBusy = false;
	}

	IEnumerator DoMove()
	{
		// Rewinds the clip so a repeat use plays from the start.
		AnimationState anis = animator[PLAYER_ANIM];
		anis.normalizedTime = 0;
		animator.CrossFade(PLAYER_ANIM);

		isBusy = true;

		while (animator.isPlaying && animator[PLAYER_ANIM].normalizedTime < 1)
			yield return null;
		
		animator.Blend(PLAYER_ANIM, 0, 0.2f);
		isBusy = false;
	}

	/// <summary>
	/// The pulse hits only if the target is still within range at the moment of discharge.
	/// </summary>
	void DoHit()
	{
		if (target != null)
		{
			DamageCollider collider = target.GetComponentInChildren<DamageCollider>();

			bool inRange = range.InRange(owner.transform.position, target.transform.position);
			if (collider != null && inRange)
				collider.TakeDamage(new DamageInfo(owner.gameObject,
													DamageType.MELEE,
													DAMAGE,
													true));
		}
	}

	/// <summary>
	/// Ignores stray animation events when the move is not running.
	/// </summary>
	private void OnCharge()
	{
		if (!isBusy)
			return;

		pulseEffect.StartCoroutine("OnCharge");

		kaijuSounds.SendMessage("OnCharge");
	}

	private void OnDischarge()
	{
		if (!isBusy)
			return;

		pulseEffect.StartCoroutine("OnDischarge");

		kaijuSounds.SendMessage("OnDischarge");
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

	protected void OnDrawGizmosSelected()
	{
		Color c = Color.red;
		c.a = 0.75f;
		Gizmos.color = c;
		GizmosUtils.DrawCircleXZ(transform.position, range.maxDistance);
	}
}
