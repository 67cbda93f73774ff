/*
 * Behaviour that is always valid and only turns the character toward the focus input's look
 * direction.
 */
using UnityEngine;

public class BM_Idle : AI_Behaviour {

    public FocusInput focusInput;
    public A_Focus focusAction;

    public override bool IsValid () {
        return true;
    }

    public override void Behave () {
        base.Behave ();

        focusAction.LookInDirection (focusInput.lookDirection);
    }

}
