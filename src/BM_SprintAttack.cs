/*
 * Stays valid while sprint attack input exists or the attack is still running, so a started attack
 * continues after the input drops. Behave calls SprintAttack every tick, which A_SprintAttack
 * ignores while busy. Deactivation stops the attack.
 */
using UnityEngine;

public class BM_SprintAttack : AI_Behaviour {

    public MovementInput movementInput;
    public CombatInput combatInput;
    public FocusInput focusInput;

    public A_SprintAttack sprintAttackAction;
    public A_Focus focusAction;
    public A_Movement movementAction;

    public SprintAttackInput sprintAttackInput;
    public float minWeightForSprint = 0.7f;

    public override bool IsValid () {
        return (sprintAttackInput.hasInput || sprintAttackAction.isBusy);
    }

    public override void Behave () {
        base.Behave ();

        sprintAttackAction.SprintAttack ();
        focusAction.LookInDirection (focusInput.lookDirection);
    }

    protected override void OnDeactivate () {
        base.OnDeactivate ();

        sprintAttackAction.StopAttack ();
    }
}
