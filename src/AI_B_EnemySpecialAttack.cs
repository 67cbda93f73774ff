/*
 * Decides when an enemy fires its special move. IsValid requires all of these: a mission type not
 * in cannotActivateIn, combat and travel targets, an expired cooldown, a target that is a
 * NavigationEntity whose child Entity is a Player, and the special move manager reporting that
 * target in range. OnActivate fetches the move bound to that target before the base activation
 * runs. Behave then keeps facing the target, feeds that move to the input each frame, and restarts
 * the cooldown while the manager reports the move active.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_B_EnemySpecialAttack : AI_Behaviour
{
	public CombatTargeting combatTargeting;
	public TravelTargeting travelTargeting;
	public FocusInput focusInput;
	public EnemySpecialMoveManager specialMoveManager;
	public EnemySpecialMoveInput specialMoveInput;

	public float initialWait = 10.0f;
	public float cooldownMin = 10.0f;
	public float cooldownMax = 20.0f;

	private float cooldownTime;
	private Timer cooldownTimer;

	private A_EnemySpecialAttack.AttackType currentAttackType;

	public List<Missions.MissionType> cannotActivateIn = new List<Missions.MissionType>();

	void Start()
	{
		// The first cooldown adds initialWait to a random cooldown, so with the defaults it is 10
		// plus 10 to 20, giving 20 to 30 seconds before the first special attack can start.
		cooldownTime = initialWait + Random.Range( cooldownMin, cooldownMax );
		cooldownTimer = new Timer( cooldownTime );
	}

	public override bool IsValid()
	{
		// Check whether we're not activated in this mission
		if ( cannotActivateIn.Contains( CurrentMission.missionType ) )
		{
			return false;
		}

		// Check whether this entity has a combat target
		if ( combatTargeting.target == null )
		{
			return false;
		}

		// Check whether this entity has a travel target
		if ( travelTargeting.target == null )
		{
			return false;
		}

		if ( ! cooldownTimer.expired )
		{
			return false;
		}

		NavigationEntity ne = null;
		if( combatTargeting.target is NavigationEntity )
		{
			ne = (NavigationEntity) combatTargeting.target;
		}

		// Only player navigation entities qualify; a target of any other INavigationEntity type
		// fails the type check above and is rejected here.
		if ( ne == null || ( ne != null && ne.gameObject.GetComponentInChildren<Entity>().type != EntityType.Player ))
		{
			return false;
		}


		// Check if we're in range
		bool inRange = specialMoveManager.IsInRange( combatTargeting.target );
		if ( inRange )
		{
			// ding ding ding
			return true;
		}

		return false;
	}

	protected override void OnActivate()
	{
		currentAttackType = specialMoveManager.GetBind( combatTargeting.target );
		base.OnActivate();
	}

	public override void Behave()
	{
		base.Behave();

		focusInput.SetLookDirection( Math.FlattenY( combatTargeting.target.position - trans.position ) );

		specialMoveInput.SetAttackType( currentAttackType );

		if ( specialMoveManager.specialMoveActive == true )
		{
			// A new timer is made on every Behave call while the move is active, so the cooldown
			// counts from the last active frame rather than from the move's start.
			cooldownTimer = new Timer( UnityEngine.Random.Range( cooldownMin, cooldownMax ) );
		}
	}

}
