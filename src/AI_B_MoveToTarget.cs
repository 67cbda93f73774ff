using UnityEngine;

public class AI_B_MoveToTarget : AI_Behaviour
{
	//
	// Components
	//

	public NavigationPathing pathingInfo;
	public MovementInput movementInput;
	public FocusInput focusInput;
	public CombatTargeting combatTargeting;
	public TravelTargeting travelTargeting;

	public bool useSecondBest = false;

	public bool alwaysSprintToTarget = false;
	public float minimumSprintRange = 100;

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

	/// <summary>
	/// Same hysteresis as the attack behaviour: inPosition turns true inside sweetRange and turns
	/// false only beyond maxRange, both compared squared.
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

	public override bool IsValid()
	{
		// Check whether this entity has a travel target.
		if ( travelTargeting.target == null )
		{
			return false;
		}

		// Valid while not yet in position; once inside sweetRange it stays invalid until the unit
		// drifts past maxRange.
		return ! CheckCloseEnoughToPosition( travelTargeting.target.position );
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		// Stop sprinting if required.
		movementInput.SetSprinting( false );
	}

	public override void Behave()
	{
		base.Behave();

		// Get the direction to travel at
		Vector3? travelDir = pathingInfo.GetTravelDirection( travelTargeting.target );
		if ( travelDir.HasValue )
		{
			Vector3 xzDir = Math.FlattenY( travelDir.Value );

			// Face in that direction
			focusInput.SetLookDirection( xzDir );

			// Move in that direction
			Vector3 localDir = trans.InverseTransformDirection( xzDir );
			movementInput.SetMovementVector( localDir );
		}
		else
		{
			// If we can't reach the target, just face towards it
			Vector3 xzDir = Math.FlattenY(travelTargeting.target.position - trans.position);

			// Face in that direction
			focusInput.SetLookDirection( xzDir );
		}


		CheckSprinting();
	}

	/// <summary>
	/// Does nothing unless alwaysSprintToTarget is set; then it sprints only beyond
	/// minimumSprintRange, compared squared (100 gives 10000).
	/// </summary>
	protected void CheckSprinting()
	{
		// If we sprint to target, check whether we are sprinting or not
		if ( alwaysSprintToTarget )
		{
			// Check whether we travel to a target
			if ( travelTargeting.target == null )
			{
				return;
			}

			// Check whether the target is more than a certain distance away
			if ( ( Math.FlattenY( travelTargeting.target.position - trans.position ) ).sqrMagnitude >
			     ( minimumSprintRange * minimumSprintRange ) )
			{
				movementInput.SetSprinting( true );
			}
			else
			{
				movementInput.SetSprinting( false );
			}
		}

	}
}
