/*
 * Picks a combat target every frame. It gathers every entity of the opponent types from the tagged
 * EntityManager, scores each one by negative flat distance, lets each scoring modifier adjust that
 * score in array order, and takes the highest. Assigning the target raises onTargetLost for the
 * old target and onTargetAcquired for the new one, plus matching game events, only when the target
 * actually changes. Disabling or destroying the component clears the target, so listeners see the
 * loss.
 */
using UnityEngine;

public class CombatTargeting : MonoBehaviour
{
	private EntityManager _entityManager;
	private Transform _trans;
	
	public struct CombatTargetScore
	{
		public Entity entity;
		public INavigationEntity navigationEntity;
		public float weight;
		
		public CombatTargetScore( Entity entity, INavigationEntity navigationEntity, float weight )
		{
			this.entity = entity;
			this.navigationEntity = navigationEntity;
			this.weight = weight;
		}
	}
	
	public EntityType[] opponentTypes;
	public TargetScoringModifier[] scoringModifiers;
	public Range activationRange;
	public Range deactivationRange;
	
	private Entity _entity;
	
	public EventInfo<Entity> onTargetAcquired = new EventInfo<Entity>();
	public EventInfo<Entity> onTargetLost = new EventInfo<Entity>();

	private EntityManager entityManager
	{
		get
		{
			_entityManager = _entityManager ?? Hierarchy.GetComponentWithTag<EntityManager>( "EntityManager" );
			return _entityManager;
		}
	}

	public Transform trans
	{
		get
		{
			if ( _trans == null )
			{
				_trans = transform;
			}
			return _trans;
		}
	}

	private Entity entity
	{
		get
		{
			if ( _entity == null )
			{
				_entity = Hierarchy.GetComponentInParents<Entity>( trans );
			}
			return _entity;
		}
	}
	
	private INavigationEntity _target;
	
	public INavigationEntity target
	{
		get
		{
			return _target;
		}
		private set
		{
			if ( value != _target )
			{
				if ( _target != null )
				{
					// The old target's Entity is looked up again at loss time; if none is found,
					// only a warning is logged and no loss event fires.
					var targetEntity = _target.owner.GetComponentInChildren<Entity>();
					if ( targetEntity != null )
					{
						onTargetLost.Invoke( targetEntity );
						GameEvents.OnTargetLost( entity, targetEntity );
					}
					else
					{
						Debug.LogWarning( "Last target did not have an entity attached!", _target.owner );
					}
				}
				
				_target = value;
				if ( _target != null )
				{
					var targetEntity = _target.owner.GetComponentInChildren<Entity>();
					if ( targetEntity != null )
					{
						onTargetAcquired.Invoke( targetEntity );
						GameEvents.OnTargetAcquired( entity, targetEntity );
					}
					else
					{
						Debug.LogWarning( "New target does not have an entity attached!", _target.owner );
					}
				}
			}
		}
	}
	
	private void OnDestroy()
	{
		target = null;
	}
	
	protected void OnDisable()
	{
		target = null;
	}
	
	protected void Update()
	{
		
		ScoreTargets();
	}
	
	private void ScoreTargets()
	{
		var allEntities = new System.Collections.Generic.List<Entity>();
		foreach( var type in opponentTypes )
		{
			var options = entityManager.GetEntitiesByType( type );
			allEntities.AddRange( options );
		}
		// With no opponents at all, the target is cleared, which fires a loss event if one was
		// held.
		if ( allEntities.Count == 0 )
		{
			target = null;
			return;
		}
		
		var candidates = new System.Collections.Generic.List<CombatTargetScore>();
		for ( int i = 0; i < allEntities.Count; i++ )
		{
			var e = allEntities[i];
			
			var ne = e.GetComponentInChildren( typeof(INavigationEntity) ) as INavigationEntity;
			
			// The base weight is minus the XZ distance, so nearer scores higher. Entities 30 and
			// 50 units away start at -30 and -50; a +100 type bonus on the farther one lifts it to
			// 50, and it wins over -30.
			var candidate = new CombatTargetScore( e, ne, -1.0f * Math.FlattenY( trans.position - ne.position ).magnitude );
			foreach( var mod in scoringModifiers )
			{
				candidate = mod.Modify( candidate );
			}
			candidates.Add( candidate );
		}
		
		// Sorts by descending weight, so index 0 holds the best candidate; List.Sort is unstable,
		// so equal weights have no guaranteed order.
		candidates.Sort( ( a, b ) => b.weight.CompareTo( a.weight ) );
		
		target = candidates[0].navigationEntity;
	}
	
	private bool IsInCurrentRange( INavigationEntity ne )
	{
		// Uses activationRange while there is no target and deactivationRange once one is held.
		var range = target == null ? activationRange : deactivationRange;
		return range.InRange( trans.position, ne.position );
	}
}
