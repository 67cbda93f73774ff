/*
 * On mission failure, removes the assigned entity from the tagged EntityManager and drops its own
 * subscription, so it runs once per enable.
 */
using UnityEngine;

// Unregister an entity from the EntityManager
public class UnsubscribeOnGameOver : MonoBehaviour
{
	private EntityManager _entityManager;
	protected EntityManager entityManager
	{
		get
		{
			// Looks the manager up by tag on first use and caches it; a null result is looked up
			// again on the next access.
			EntityManager result = _entityManager ?? Hierarchy.GetComponentWithTag<EntityManager>("EntityManager"); ;
			_entityManager = result;
			return result;
		}
	}
	
	// The target
	public Entity entity;
	
	void OnEnable()
	{
		GameEvents.onMissionFailed.Subscribe(OnMissionFailed);
	}
	
	void OnDisable()
	{
		GameEvents.onMissionFailed.Unsubscribe(OnMissionFailed);
	}
	
	void OnMissionFailed()
	{
		this.entityManager.Unsubscribe(entity);
		GameEvents.onMissionFailed.Unsubscribe(OnMissionFailed);
	}
}
