/*
 * Movement used while enemies are in range. It forwards movement and look direction each tick like
 * the plain move. Its OnActivate override is empty and does not call the base, and both actions
 * are stopped on deactivation.
 */
using UnityEngine;

public class BM_MoveCombat : AI_Behaviour {

    public MovementInput movementInput;
    public FocusInput focusInput;

    public A_Movement movementAction;
    public A_Focus focusAction;

    public EnemyAwarenessInput enemyAwareness;
    public CombatInput combatInput;

    public override bool IsValid () {
        return enemyAwareness.enemiesInRange;
    }

    protected override void OnActivate () {
    }

    public override void Behave () {
        movementAction.MoveInDirection (movementInput.movementVector);
        focusAction.LookInDirection (focusInput.lookDirection);
    }

    protected override void OnDeactivate () {
        base.OnDeactivate ();

        movementAction.Stop ();
        focusAction.Stop ();
    }

}
