/*
 * Runs while a special move is active. When the move has a primary target, it turns toward that
 * target. Every tick it passes the special move input to ActivateMove.
 */
using UnityEngine;

public class BM_SpecialMove_Execute : AI_Behaviour {

    public SpecialMoveManager specialMoveManager;
    public SpecialMoveInput specialMoveInput;

    public FocusInput focusInput;
    public A_Focus focusAction;

    public override bool IsValid () {
        return specialMoveManager.moveActive;
    }

    public override void Behave () {
        base.Behave ();

        if ( specialMoveManager.currentMove.primaryTarget != null ) {
            // The vector to the target goes through Math.FlattenY and is written into the focus
            // input before lookDirection is read back, so the focus action faces the target.
            Vector3 direction = Math.FlattenY (specialMoveManager.currentMove.primaryTarget.gameObject.transform.position - trans.position);
            focusInput.SetLookDirection ( direction );

            focusAction.LookInDirection ( focusInput.lookDirection );
        }

        specialMoveManager.ActivateMove ( specialMoveInput.specialMoveInput);
    }
}
