/*
 * Kinds of attack: none, a standard punch or a charged punch.
 */
using UnityEngine;

public enum AttackType{
	NONE,
	STANDARD_PUNCH,
	CHARGED_PUNCH
}
