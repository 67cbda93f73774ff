/*
 * Reports sprint-attack input in two ways. It holds continuously while sprinting with a standard
 * punch above minWeightForSprint. It also holds for one frame after TriggerSprintAttack, whose
 * ResetHit coroutine clears the trigger on the next frame.
 */
using UnityEngine;
using System.Collections;

public class SprintAttackInput : BaseInput {
	public CombatInput combatInput;
	public MovementInput movementInput;
	
	public A_Movement movementAction;
	
	public float minWeightForSprint = 0.7f;
	
	private bool _sprintAttackInput;
	public bool sprintAttackInput {
		get {
			return _sprintAttackInput;
		}
	}
	
	public bool isSprinting {
		get {
			return movementInput.sprint && combatInput.attackType == AttackType.STANDARD_PUNCH && movementAction.sprintMagnitude > minWeightForSprint;
		}
	}
	
	bool wasTriggered {
		get; set;
	}
	
	public bool hasInput {
		get {
			return isSprinting || wasTriggered;
		}
	}
	
	public void TriggerSprintAttack() {
		wasTriggered = true;
		
		// Restarting keeps a repeated trigger from being cleared early by an older pending reset.
		StopCoroutine("ResetHit");
		StartCoroutine("ResetHit");
	}
	
	private IEnumerator ResetHit() {
		yield return null;
		wasTriggered = false;
	}
}
