/*
 * Gives the special move manager bonus charge each time its owning entity lands a successful hit
 * of an allowed damage type on an allowed enemy type.
 */
using System;
using UnityEngine;

public class SpecialMoveCharger : MonoBehaviour
{
	public SpecialMoveManager specialMoveManager;
	public CombatEvents combatEvents;

	public EntityType[] enemyTypes = new EntityType[] { EntityType.Kaiju };
	/// <summary>
	/// Holds one element with the enum's default value until set otherwise.
	/// </summary>
	public DamageType[] validDamageTypes = new DamageType[1];

	private GameObject owner;

	private void Start()
	{
		owner = Hierarchy.GetComponentInParents<Entity>(transform).gameObject;
	}

	private void OnEnable()
	{
		GameEvents.onHit.Subscribe(OnDamageDealt);
	}

	private void OnDisable()
	{
		GameEvents.onHit.Unsubscribe(OnDamageDealt);
	}

	private void OnDamageDealt(DamageInfo damageInfo)
	{
		// Hits with no culprit also pass this test; only hits by another known entity are ignored.
		if (damageInfo.culprit != null && damageInfo.culprit != owner)
		{
			return;
		}

		if (damageInfo.result != HitResult.SUCCESS)
		{
			return;
		}

		if (Array.IndexOf(validDamageTypes, damageInfo.type) < 0)
		{
			return;
		}

		if (damageInfo.victim == null || Array.IndexOf(enemyTypes, damageInfo.victim.type) < 0)
		{
			return;
		}

		specialMoveManager.AddBonusCharge();
	}
}
