/*
 * Wraps the Animator parameters a character uses in typed getters and setters, keyed by the name
 * constants below. Every call first checks the inherited available flag, so with no Animator
 * assigned the setters do nothing and the getters return 0, 0f or false. State queries read the
 * current state info of a layer, which is the base layer 0 unless a layer is given.
 */
using UnityEngine;

public class CharacterMecanimParameterManager : MecanimParameterManager
{
	/// <summary>
	/// Each name must match a parameter defined in the Animator controller.
	/// </summary>
	const string INPUT_DEGREES = "InputDegrees";
	const string INPUT_MAGNITUDE = "InputMagnitude";
	const string SPRINT_MAGNITUDE = "SprintMagnitude";
	const string DASH_DIRECTION = "DashDirection";
	const string ROTATE_DIRECTION = "RotateDirection";
	const string ATTACK_INPUT = "AttackInput";
	const string ATTACK_COMBO = "AttackCombo";
	const string GET_HIT = "GetHit";
	const string COMBAT_MODE = "CombatMode";
	const string UNDER_ATTACK = "UnderAttack";

	public int GetCurrentState()
	{
		return GetCurrentState(0);
	}

	public int GetCurrentState(int layer)
	{
		// Returns the nameHash of the layer's current state, or 0 when no Animator is assigned.
		return available ? animator.GetCurrentAnimatorStateInfo(layer).nameHash : 0;
	}

	public bool IsCurrentState(string state)
	{
		return IsCurrentState(state, 0);
	}

	public bool IsCurrentState(string state, int layer)
	{
		if (available)
		{
			// Hashes the given name with Animator.StringToHash on every call and compares it with
			// the current state's nameHash.
			return animator.GetCurrentAnimatorStateInfo(layer).nameHash == Animator.StringToHash(state);
		}
		return false;
	}

	public void SetInputDegrees(float inputDegrees)
	{
		if (available)
		{
			animator.SetFloat(INPUT_DEGREES, inputDegrees);
		}
	}
	
	public float GetInputMagnitude()
	{
		return available ? animator.GetFloat(INPUT_MAGNITUDE) : 0f;
	}

	public void SetInputMagnitude(float inputMagnitude)
	{
		if (available)
		{
			animator.SetFloat(INPUT_MAGNITUDE, inputMagnitude);
		}
	}

	public void SetSprintMagnitude(float sprintMagnitude)
	{
		if (available)
		{
			animator.SetFloat(SPRINT_MAGNITUDE, sprintMagnitude);
		}
	}

	public float GetSprintMagnitude()
	{
		return available ? animator.GetFloat(SPRINT_MAGNITUDE) : 0f;
	}

	public void SetDashDirection(int dashDirection)
	{
		if (available)
		{
			animator.SetInteger(DASH_DIRECTION, dashDirection);
		}
	}
	public void SetRotateDirection(int rotateDirection)
	{
		if (available)
		{
			animator.SetInteger(ROTATE_DIRECTION, rotateDirection);
		}
	}

	public void SetAttackInput(AttackType type)
	{
		if (available)
		{
			// The enum is stored as its underlying int, so transition conditions in the controller
			// must test those numeric values.
			animator.SetInteger(ATTACK_INPUT, (int)type);
		}
	}

	public void SetAttackCombo(bool on)
	{
		if (available)
		{
			animator.SetBool(ATTACK_COMBO, on);
		}
	}

	public void SetHit(bool on)
	{
		if (available)
		{
			animator.SetBool(GET_HIT, on);
		}
	}

	public void SetCombatMode(bool on)
	{
		if (available)
		{
			animator.SetBool(COMBAT_MODE, on);
		}
	}

	public bool IsCombatMode()
	{
		// With no Animator this reports false, the same as combat mode being off.
		return available ? animator.GetBool(COMBAT_MODE) : false;
	}

	public void SetUnderAttack(bool on)
	{
		if (available)
		{
			animator.SetBool(UNDER_ATTACK, on);
		}
	}

	public bool IsUnderAttack()
	{
		return available ? animator.GetBool(UNDER_ATTACK) : false;
	}
};
