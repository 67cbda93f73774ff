/*
 * Enemy special attack run as one coroutine: after the dive clip the creature is hidden, taken off
 * navigation and unsubscribed from the EntityManager, while its position slides over
 * seekPositionTime toward the target, or toward a second-best spot if the target cannot be
 * reached. After escapeWindowTime it reappears with the surface clip and is subscribed again.
 * Deactivate stops the coroutine and restores the visible state at any point, and isBusy stays
 * true from the start of DoMove to the end of the surface clip.
 */
using UnityEngine;
using SLinq;
using System;
using System.Collections;
using System.Collections.Generic;


//this attack make the enemy dive under the water and then surface right where the target is - within the bounds of the attack
public class KaijuKnifeheadDive : A_EnemySpecialAttack
{
	private const string ANIM_START = "dive";
	private const string ANIM_SURFACE = "waterAttack";

	private const float DAMAGE = 20f;

	private bool _isBusy = false;

	private EntityManager _entityManager;

	public KaijuSounds kaijuSounds;
	public EnemySpecialMoveManager specialMoveManager;

	public A_Focus focusAction;

	public Range damageRange;

    //graphic
    public Renderer graphic;

	public NavigationEntity navigationEntity;
	public NavigationPathing pathing;

	public ParticleSystem diveFX;

	public AudioAsset splashSound;
	public AudioAsset[] taunts;

	public Entity ownEntity;

	public float seekPositionTime = 1.0f;
	public float escapeWindowTime = 1.0f;

	private LivingEntity target;

	// It is important that new specials returns true before they finish executing, it can take a while before the behaviour is reevaluated
	public override bool isBusy { get { return _isBusy; } protected set { _isBusy = value; } }

	protected EntityManager entityManager
	{
		// Found by tag on first use and cached; if the lookup returns null, it is tried again on
		// every access.
		get { return _entityManager ?? (_entityManager = Hierarchy.GetComponentWithTag<EntityManager>("EntityManager")); }
	}

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		target = targets.FirstOrDefault() as LivingEntity;
		return StartCoroutine("DoMove");
	}

	public override void Deactivate()
	{
		StopCoroutine("DoMove");
        navigationEntity.isActive = true;
        // The check must come before graphic.enabled is set back to true, because the hidden
        // graphic is the only sign here that the entity is unsubscribed.
        if (!graphic.enabled)
            entityManager.Subscribe(ownEntity);
        graphic.enabled = true;
		animator.Blend(ANIM_START, 0, 0.1f);
		animator.Blend(ANIM_SURFACE, 0, 0.1f);
		isBusy = false;
		focusAction.enabled = true;
	}

	IEnumerator DoMove()
	{
		isBusy = true;

		// Requires a target: Activate stores null for an empty list or a first entity that is not
		// a LivingEntity, and this line reads from it.
		NavigationEntity targetEntity = target.GetComponentInChildren<NavigationEntity>();

		AnimationState anis = animator[ANIM_START];
		// Rewinding before the crossfade makes the wait below start from the beginning of the
		// clip, even if it was left partway through.
		anis.normalizedTime = 0;
		animator.CrossFade(ANIM_START);
		
		while (animator.isPlaying && animator[ANIM_START].normalizedTime < 1.0f)
			yield return null;
		
		graphic.enabled = false;
		navigationEntity.isActive = false;
		entityManager.Unsubscribe(ownEntity);

		Vector3 originalPos = navigationEntity.position;
		Timer t = new Timer(seekPositionTime);
		
		while (t)
		{
			// The end point is recomputed every frame, so the creature follows a moving target; at
			// progress 0.5 it is halfway between its start and the target's current spot.
			navigationEntity.position = Vector3.Lerp(originalPos, GetPositionClosestToTarget(targetEntity), t.progress);
			yield return null;
		}
		
		// Snaps to the final spot because the timer can end before progress reaches 1.
		navigationEntity.position = GetPositionClosestToTarget(targetEntity);

		//escape window, providing oppertunity to 
		t = new Timer(escapeWindowTime);
		while (t)
		{
			yield return null;
		}

		anis = animator[ANIM_SURFACE];
		anis.normalizedTime = 0;
		animator.CrossFade(ANIM_SURFACE);
		graphic.enabled = true;
		navigationEntity.isActive = true;
		// Re-registered after surfacing; Deactivate re-subscribes it if interrupted while submerged.
		entityManager.Subscribe(ownEntity);

		while (animator.isPlaying && animator[ANIM_SURFACE].normalizedTime < 1.0f)
			yield return null;

        animator.Blend(ANIM_SURFACE, 0, 0.2f);
        isBusy = false;
	}

	void DoDiveHit()
	{
		// range takes damageRange's limits for the hit check and gets its own limits back at the
		// end of the method.
		float curMinRange = range.minDistance;
		float curMaxRange = range.maxDistance;

		range.minDistance = damageRange.minDistance;
		range.maxDistance = damageRange.maxDistance;

		// Picks the target again when the hit lands, replacing the one stored by Activate.
		target = specialMoveManager.GetTargetsForSpecialMove(this).FirstOrDefault() as LivingEntity;
		if (target != null)
		{
			DamageCollider collider = target.GetComponentInChildren<DamageCollider>();
			// Damage needs both a DamageCollider and the target inside damageRange, measured from
			// the owner.
			bool inRange = range.InRange(owner.transform.position, target.transform.position);
			if (collider != null && inRange)
				collider.TakeDamage(new DamageInfo(owner.gameObject,
													DamageType.MELEE,
													DAMAGE,
													true));
		}

		range.minDistance = curMinRange;
		range.maxDistance = curMaxRange;
	}

	public void DoTaunt()
	{
		AudioAsset sound = Arrays.PickRandom(taunts);
		AudioPlayer.Blast(
			   sound,
			   transform.position);
	}

    public void DoSplash()
    {
		diveFX.Play();
		AudioPlayer.Blast(
				splashSound,
				transform.position);
    }

	private void OnSpitStart()
	{
		if (!isBusy)
			return;

		kaijuSounds.SendMessage("OnSpitStart");
	}

	Vector3 GetPositionClosestToTarget(NavigationEntity targetEntity)
	{
		// Defaults to the current position, so if neither a path nor a second-best spot is found,
		// the creature surfaces where it is.
		Vector3 pos = navigationEntity.position;
		bool reachable = pathing.CanReach(targetEntity);
		if (reachable)
		{
			pos = targetEntity.owner.transform.position;
		}
		else
		{
			Vector3? alternativePos = pathing.GetSecondBest(targetEntity);
			if (alternativePos == null)
			{
				Debug.LogWarning("Couldn't find a second best pos for " + navigationEntity.gameObject.name + " to surface!");
			}
			else
			{
				pos = (Vector3)alternativePos;
			}
		}

		return pos;
	}

#region Gizmos
	private void OnDrawGizmosSelected()
	{
		//range
		Gizmos.color = Color.red;
		GizmosUtils.DrawCircleXZ(transform.position, range.minDistance);
		GizmosUtils.DrawCircleXZ(transform.position, range.maxDistance);

		//damage range
		Gizmos.color = Color.magenta;
		GizmosUtils.DrawCircleXZ(transform.position, damageRange.minDistance);
		GizmosUtils.DrawCircleXZ(transform.position, damageRange.maxDistance);
	}
#endregion
}
