/*
 * Base for components that adjust a candidate's score; CombatTargeting passes each candidate
 * through every modifier in turn.
 */
using UnityEngine;

public abstract class TargetScoringModifier : MonoBehaviour
{
	/// <summary>
	/// The score is a struct passed by value, so an implementation must return the adjusted copy
	/// for its change to count.
	/// </summary>
	public abstract CombatTargeting.CombatTargetScore Modify( CombatTargeting.CombatTargetScore combatTargetScore );
}
