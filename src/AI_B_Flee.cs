using UnityEngine;

public class AI_B_Flee : AI_B_MoveToTarget 
{
	//
	// Components
	//

	public PanicInput panicInput;

	/// <summary>
	/// Valid while panicking and not yet in range of the refuge point;
	/// CheckCloseEnoughToPosition keeps its hysteresis state across calls.
	/// </summary>
	public override bool IsValid()
	{
		if ( ! panicInput.panics )
		{
			return false;
		}

		return ! CheckCloseEnoughToPosition( panicInput.refugePoint.position );
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		panicInput.CalmDown();
	}

	public override void Behave()
	{
		// No travel direction means the refuge point is unreachable for now.
		Vector3? pathingInfoDir = pathingInfo.GetTravelDirection( panicInput.refugePoint );
		if ( ! pathingInfoDir.HasValue )
		{
			return;
		}
		Vector3 xzDir = Math.FlattenY( pathingInfoDir.Value );
	
		// Face in that direction
		focusInput.SetLookDirection( xzDir );
	
		// Move in that direction
		Vector3 localDir = trans.InverseTransformDirection( xzDir );
		movementInput.SetMovementVector( localDir );
	}
	
}
