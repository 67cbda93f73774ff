/*
 * Bundles an attacking entity and its target into one value.
 */
using UnityEngine;

public struct CombatEvent
{
	public Entity attacker;
	public Entity target;
	
	public CombatEvent(Entity attacker, Entity target)
	{
		this.attacker = attacker;
		this.target = target;
	}
}
