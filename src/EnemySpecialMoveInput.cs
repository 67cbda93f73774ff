/*
 * Holds an enemy special attack input for one frame only: SetAttackType stores it and restarts
 * ResetInput, which sets it back to None on the next frame, so hasAttackInput is true only
 * briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EnemySpecialMoveInput : BaseInput
{
	public A_EnemySpecialAttack.AttackType attackType { get; private set; }
	public bool hasAttackInput { get { return attackType != A_EnemySpecialAttack.AttackType.None; } }

	public void SetAttackType(A_EnemySpecialAttack.AttackType attackInput)
	{
		attackType = attackInput;
		StopCoroutine("ResetInput");
		StartCoroutine("ResetInput");
	}

	IEnumerator ResetInput()
	{
		yield return null;

		attackType = A_EnemySpecialAttack.AttackType.None;
	}
}
