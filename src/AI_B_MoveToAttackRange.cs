using UnityEngine;

/// <summary>
/// Moves toward the combat target until it is inside sweetRange, and only while the path can reach
/// it.
/// </summary>
public class AI_B_MoveToAttackRange : AI_B_MoveToTarget
{
	public override bool IsValid()
	{
		// Check whether we have a combat target
		if ( combatTargeting.target == null )
		{
			return false;
		}

		// Check whether we can reach our design target
		bool canReachPreference = pathingInfo.CanReach( combatTargeting.target );
		if ( ! canReachPreference )
		{
			return false;
		}

		// Check if we're close enough
		bool close = CheckCloseEnoughToPosition( combatTargeting.target.position );

		if ( close )
		{
			return false;
		}

		return !close;
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		travelTargeting.SetTarget( combatTargeting.target );
	}

	public override void Behave()
	{
		Vector3? pathingInfoDir = pathingInfo.GetTravelDirection( combatTargeting.target );
		if ( ! pathingInfoDir.HasValue )
		{
			// Not much we can do, just don't do anything
			return;
		}

		Vector3 xzDir = Math.FlattenY( pathingInfoDir.Value );

		// Face in that direction
		focusInput.SetLookDirection( xzDir );

		// Move in that direction
		Vector3 localDir = trans.InverseTransformDirection( xzDir );
		movementInput.SetMovementVector( localDir );
		
		CheckSprinting();
	}
	
}
