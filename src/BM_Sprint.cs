/*
 * Valid only while there is movement input and sprint is requested. Each tick forwards the
 * movement vector, sprint flag and look direction, and deactivation stops movement and focus.
 */
using UnityEngine;

public class BM_Sprint : AI_Behaviour {

    public MovementInput movementInput;
    public FocusInput focusInput;

    public A_Movement moveAction;
    public A_Focus focusAction;

    public override bool IsValid () {
        return (movementInput.hasInput && movementInput.sprint);
    }

    public override void Behave () {
        moveAction.MoveInDirection (movementInput.movementVector);
        moveAction.SetSprinting (movementInput.sprint);
        focusAction.LookInDirection (focusInput.lookDirection);
    }

    protected override void OnDeactivate () {
        base.OnDeactivate ();

        moveAction.Stop ();
        focusAction.Stop ();
    }

}
