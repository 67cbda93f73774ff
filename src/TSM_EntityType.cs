/*
 * Adds bonusPoints to any candidate whose entity type equals typeToCheck, letting that type
 * outrank nearer entities by up to that many distance units.
 */
using UnityEngine;

public class TSM_EntityType : TargetScoringModifier
{
	public EntityType typeToCheck;
	public float bonusPoints = 100;
	
	public override CombatTargeting.CombatTargetScore Modify( CombatTargeting.CombatTargetScore combatTargetScore )
	{
		if ( combatTargetScore.entity.type == typeToCheck )
		{
			combatTargetScore.weight += bonusPoints;
		}
		
		return combatTargetScore;
	}
}
