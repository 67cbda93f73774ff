/*
 * Holds one CombatTargeting reference, set in the editor; it has no behaviour.
 */
using UnityEngine;


public class AttackPermission : MonoBehaviour {
	
	public CombatTargeting combatTargeting;
}
