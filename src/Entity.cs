/*
 * Registers an object with the tagged EntityManager under its type once the player enters the
 * scene. It keeps that registration in step when the type changes or the object is destroyed.
 */
using UnityEngine;

public class Entity : MonoBehaviour
{
	EntityManager _entityManager;
	
	public EntityType _type;
	
	protected EntityManager entityManager
	{
		get
		{
			return _entityManager ?? (_entityManager = Hierarchy.GetComponentWithTag<EntityManager>("EntityManager"));
		}
	}
	
	public EntityType type
	{
		get
		{
			return _type;
		}
		set
		{
			// Removal must use the old type, because the manager finds an entity's list by its
			// type at call time.
			entityManager.Unsubscribe(this);
			_type = value;
			entityManager.Subscribe(this);
		}
	}
	
	protected virtual void OnEnable()
	{
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
	}
	
	void OnPlayerEnteredScene(RobotHandle handle, BundleLoader.BundleHandle scene)
	{
		// Re-registers under the current type, then detaches the handler so this happens once per
		// enable.
		type = _type;
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
	}
	
	void OnDestroy()
	{
		if(entityManager)
			entityManager.Unsubscribe(this);
	}
	
	protected virtual void OnDisable()
	{
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
	}
}
