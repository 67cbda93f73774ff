/*
 * Categories of damage source, from melee and blasts to environmental effects.
 */
using UnityEngine;

public enum DamageType {
	MELEE,
	RANGED,
	BLAST,
	ENVIRONMENTAL,
	FIRE,
	ACID,
	INITIALIZATION,
	CHARGE,
	SPRINT
}
