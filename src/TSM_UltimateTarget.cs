/*
 * Adds bonusPoints, 500 by default, to the candidate whose navigation entity is ultimateTarget,
 * and draws a rotating star over that target in the editor. When ultimateTarget is null, scores
 * pass through unchanged.
 */
using UnityEngine;

public class TSM_UltimateTarget : TargetScoringModifier
{
	public INavigationEntity ultimateTarget;
	
	public float bonusPoints = 500;
	
	public override CombatTargeting.CombatTargetScore Modify( CombatTargeting.CombatTargetScore combatTargetScore )
	{
		if ( ultimateTarget == null )
		{
			return combatTargetScore;
		}
		
		if ( combatTargetScore.navigationEntity == ultimateTarget )
		{
			combatTargetScore.weight += bonusPoints;
		}
		
		return combatTargetScore;
	}
	
	private void OnDrawGizmos()
	{
		if ( ultimateTarget == null )
		{
			return;
		}
		
		// Any exception thrown while reading the target's position for the gizmo is swallowed, so
		// drawing simply skips this frame.
		try
		{
			var spin = 0.5f * Time.timeSinceLevelLoad * 360;
			var normal = Quaternion.Euler( 0, spin, 0 ) * Vector3.forward;
			
			GizmosUtils.DrawPolyStarXZ( ultimateTarget.position, 50, 5, normal );
		}
		catch
		{
		}
		
	}
}
