using System.Collections.Generic;
using SLinq;
using UnityEngine;

/// <summary>
/// This behaviour handles attacking a target. It checks whether it's close enough to
/// the target and whether this entity has permission to attack. After it starts attacking,
/// it forces a pause in attacking.
/// </summary>
public class AI_B_AttackTarget : AI_Behaviour 
{
	//
	// Configurables
	//

	public Range deactivationRange = new Range( 10, 40 );
	/// <summary>
	/// Period between punch inputs in seconds; a punch is pressed only on the frame the interval
	/// timer expires, and NONE is sent on the frames between.
	/// </summary>
	public float attackInputInterval = 0.1f;
	public float attackSequenceDuration = 3.0f;
	public float minCooldownDuration = 3.0f;
	public float maxCooldownDuration = 3.0f;
	
	//
	// Components
	//
	
	public CombatTargeting combatTargeting;
	public TravelTargeting travelTargeting;
	public CombatInput combatInput;
	
	public FocusInput focusInput;

	private Timer attackTimer;

	private Timer attackDurationTimer;
	private Timer attackCooldownTimer;

	private NavigationEntity _entity;

	private NavigationEntity entity
	{
		get
		{
			_entity = _entity ?? Hierarchy.GetComponentInParents<NavigationEntity>( transform );
			return _entity;
		}
	}

	public RangeDefinitions rangeDefinitions;

	public RangeDefinitions.RangeDefinitionType rangeType;

	protected RangeDefinitions.RangeDefinition rangeDefinition
	{
		get
		{
			return rangeDefinitions.GetRangeDefinition( rangeType );
		}
	}
	
	protected bool inPosition { get; private set; }

	private INavigationEntity lastTarget;

	private TargetBuildingAssignmentManager targetBuildingAssignmentManager;

    private void Start()
	{
        // Load up target building assignment manager
		GameObject[] managerObjects = GameObject.FindGameObjectsWithTag( "Managers" );
		targetBuildingAssignmentManager =
			managerObjects.Select( manager => manager.GetComponentInChildren<TargetBuildingAssignmentManager>() ).Where(
				component => component != null ).FirstOrDefault();
	}

	/// <summary>
	/// Hysteresis: we enter position only inside sweetRange and leave only beyond maxRange, so a
	/// unit hovering near one edge does not flicker. Squared distances are compared, e.g.
	/// sweetRange 20 and maxRange 30 give 400 and 900.
	/// </summary>
	protected virtual bool CheckCloseEnoughToPosition( Vector3 targetPosition )
	{
		Vector3 us = Math.FlattenY(trans.position);
		Vector3 them = Math.FlattenY( targetPosition );
		float distance = ( us - them ).sqrMagnitude;

		float max = rangeDefinition.maxRange * rangeDefinition.maxRange;
		float min = rangeDefinition.sweetRange * rangeDefinition.sweetRange;

		if ( ! inPosition )
		{
			// If we're not in position and we're close enough, we're now in position
			if ( distance < min )
			{
				inPosition = true;
			}
		}
		else if ( inPosition && distance > max )
		{
			// If we are in position and too far away, we're no longer in position
			inPosition = false;
		}

		return inPosition;
	}

	private bool inAttackCooldown
	{
		get
		{
			return !attackCooldownTimer.expired;
		}
	}

	protected AttackerDistribution attackerDistribution { get; set; }


	/// <summary>
	/// With no AttackerDistribution on the target every unit may attack; with one, only the entity
	/// it names as current attacker may.
	/// </summary>
	public bool hasAttackPermission 
	{
		get 
		{
			if ( attackerDistribution != null )
			{
				return attackerDistribution.currentAttacker == entity;
			}	
			return true;
		}
	}

	private void OnEnable()
	{
		combatTargeting.onTargetAcquired.Subscribe( OnTargetAcquired );
		combatTargeting.onTargetLost.Subscribe( OnTargetLost );
	}

	private void OnDisable()
	{
		combatTargeting.onTargetAcquired.Unsubscribe( OnTargetAcquired );
		combatTargeting.onTargetLost.Unsubscribe( OnTargetLost );
	}

	private void OnTargetAcquired( Entity target )
	{
		attackerDistribution = target.GetComponentInChildren<AttackerDistribution>();
	}

	private void OnTargetLost( Entity target )
	{
		attackerDistribution = null;
	}

	/// <summary>
	/// Checks run cheapest first, and CheckCloseEnoughToPosition is only reached after the target
	/// checks because it updates the inPosition state.
	/// </summary>
	public override bool IsValid()
	{
		// Check whether this entity has attacking permission
		if ( ! hasAttackPermission )
		{
			return false;
		}
		
		// Check whether this entity is in an attack cooldown
		if ( inAttackCooldown )
		{
			return false;
		}
		
		// Check whether this entity has targeting information.
		if ( combatTargeting.target == null )
		{
			return false;
		}
		
		// Check whether this entity has a travel target.
		if ( travelTargeting.target == null )
		{
			return false;
		}
		
		// Check whether we're in position.
		if ( ! CheckCloseEnoughToPosition( combatTargeting.target.position ))
		{
			return false;
		}

		// check whether the target is different and target was switched
		if ( lastTarget != combatTargeting.target )
        {
            // Fire 'SwitchedTargetEvent'
            GameEvents.OnKaijuSwitchedTarget( combatTargeting.target.owner.GetComponent<Entity>() );

            // Get level missions
            IEnumerable<NavigationPoint> missionPoints =
                targetBuildingAssignmentManager.levelTargetBuildings.Select(
                    go => go.GetComponentInChildren<NavigationPoint>() );

            // Find whether mission is current target
		    NavigationPoint matchingMissionPoint = missionPoints.Where( p => p == combatTargeting.target ).FirstOrDefault();

            // Check whether mission target is valid
            if ( matchingMissionPoint != null )
            {
                // Fire 'MissionBuildingAttacked'
                GameEvents.OnMissionBuildingAttacked(
                    matchingMissionPoint.GetComponent<Entity>() );
            }
        }
        
        lastTarget = combatTargeting.target;

		// All conditions are a-ok!
		return true;
	}

	/// <summary>
	/// A zero timer lets the first punch go out on the first Behave frame; the sequence timer caps
	/// the whole burst at attackSequenceDuration.
	/// </summary>
	protected override void OnActivate()
	{
		base.OnActivate();
		attackTimer = new Timer( 0 );
		attackDurationTimer = new Timer( attackSequenceDuration );
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		combatInput.SetAttackType( AttackType.NONE );
	}

	public override void Behave()
	{
		base.Behave();

		// Every frame after the burst ends a fresh cooldown timer is made, which keeps IsValid
		// false until the behaviour is swapped out.
		if ( attackDurationTimer.expired )
		{
			// Attacking expired, lock us in a cooldown period
			float cooldownDuration = Random.Range( minCooldownDuration, maxCooldownDuration );
			attackCooldownTimer = new Timer( cooldownDuration );
			return;
		}
		else
		{
			// Handle things like attacking
			if ( attackTimer.expired )
			{
				// Attack the target
				float remainder = attackInputInterval - ( attackTimer.time % attackInputInterval );
				attackTimer = new Timer( remainder );

				combatInput.SetAttackType( AttackType.STANDARD_PUNCH );
			}
			else
			{
				combatInput.SetAttackType( AttackType.NONE );
			}
		}

		focusInput.SetLookDirection( Math.FlattenY( combatTargeting.target.position - trans.position ) );
	}

	private void OnDrawGizmos()
	{
		GizmosUtils.DrawCircleXZ( trans.position, rangeDefinition.minRange );
		GizmosUtils.DrawCircleXZ( trans.position, rangeDefinition.sweetRange );
		GizmosUtils.DrawCircleXZ( trans.position, rangeDefinition.maxRange );
	}
	
}
