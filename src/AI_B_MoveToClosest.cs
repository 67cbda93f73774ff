using UnityEngine;

public class AI_B_MoveToClosest : AI_B_MoveToTarget
{
	/// <summary>
	/// Never activates when the target is reachable; it just points travelTargeting at the target
	/// so other behaviours can use it.
	/// </summary>
	public override bool IsValid()
	{
		// Check whether we have a combat target
		if ( combatTargeting.target == null )
		{
			return false;
		}

		// Check whether we can reach our design target
		bool canReachTarget = pathingInfo.CanReach( combatTargeting.target );
		if ( canReachTarget )
		{
			travelTargeting.SetTarget( combatTargeting.target );
			return false;
		}

		// Check if there is a second best target
		Vector3? secondBest = pathingInfo.GetSecondBest( combatTargeting.target );
		if ( ! secondBest.HasValue )
		{
			return false;
		}

		// Check if the alternate is reachable
		bool canReachSecondBest = pathingInfo.CanReach( secondBest.Value );
		if ( canReachSecondBest )
		{
			// Travel is redirected to the reachable point second-best to the target; the
			// in-position check below then measures against that point.
			travelTargeting.SetTargetToSecondary( secondBest.Value );
		}
		else
		{
			Debug.LogWarning("WARNING: Even the position second-best to my target is not reachable! What's going on??" );
			return false;
		}

		// Check whether we're close enough to the position closest to target
		bool close = CheckCloseEnoughToPosition( travelTargeting.target.position );
		return ! close;
	}
}
