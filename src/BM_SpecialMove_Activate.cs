/*
 * Valid while special move input exists. Both activation and each tick pass the input's special
 * move value to ActivateMove on the manager.
 */
using UnityEngine;

public class BM_SpecialMove_Activate : AI_Behaviour {

    public SpecialMoveManager specialMoveManager;
    public SpecialMoveInput specialMoveInput;

    public override bool IsValid () {
        return specialMoveInput.hasAttackInput;
    }

    protected override void OnActivate () {
        specialMoveManager.ActivateMove (specialMoveInput.specialMoveInput);
    }

    public override void Behave () {
        specialMoveManager.ActivateMove (specialMoveInput.specialMoveInput);
    }
}
