/*
 * Gives the currently held target a bonus, so a rival must outscore it by more than bonusPoints to
 * take over; this keeps CombatTargeting from flipping between near-equal candidates. With no
 * current target, scores pass through unchanged.
 */
using UnityEngine;

public class TSM_PreferCurrent : TargetScoringModifier
{
	public CombatTargeting targeting;
	
	public float bonusPoints = 100;
	
	public override CombatTargeting.CombatTargetScore Modify( CombatTargeting.CombatTargetScore combatTargetScore )
	{
		if ( targeting.target == null )
		{
			return combatTargetScore;
		}
			
		if ( combatTargetScore.navigationEntity == targeting.target )
		{
			combatTargetScore.weight += bonusPoints;
		}
		
		return combatTargetScore;
	}
	
	private void OnDrawGizmos()
	{
		if ( targeting.target == null )
		{
			return;
		}
		
		// Half a turn per second: 0.5 times the elapsed seconds times 360 degrees.
		var spin = 0.5f * Time.timeSinceLevelLoad * 360;
		var normal = Quaternion.Euler( 0, spin, 0 ) * Vector3.forward;
		
		GizmosUtils.DrawPolyStarXZ( targeting.target.position, 50, 5, normal );
	}
}
