/*
 * Always-valid movement behaviour. Each tick it forwards the movement vector and look direction,
 * and on deactivation it stops both the movement and focus actions.
 */
using UnityEngine;

public class BM_Move : AI_Behaviour {

    public MovementInput movementInput;
    public FocusInput focusInput;

    public A_Movement movementAction;
    public A_Focus focusAction;

    public override bool IsValid () {
        return true;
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
