/*
 * Extends Entity so that dying removes the object from the entity manager, through the onDeath
 * event of the HealthStatus found in its children.
 */
using UnityEngine;

public class LivingEntity : Entity
{
	HealthStatus _healthStatus;
	public Transform targetPoint;

	public HealthStatus healthStatus
	{
		get
		{
			return _healthStatus ?? (_healthStatus = GetComponentInChildren<HealthStatus>());
		}
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable();
		healthStatus.onDeath.Subscribe(OnDeath);
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable();
		healthStatus.onDeath.Unsubscribe(OnDeath);
	}
	
	void OnDeath(DamageInfo coupDeGrace)
	{
		entityManager.Unsubscribe(this);
	}
}
