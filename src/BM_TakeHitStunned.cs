/*
 * Valid on a stunning hit or while the stunned action is busy. The hit is passed to the action
 * only on the frame of the stun.
 */
using UnityEngine;

public class BM_TakeHitStunned : AI_Behaviour {

    public GetHitInput hitInput;
    public A_GetHitStunned stunnedAction;

    public override bool IsValid () {
        return hitInput.wasStunned || stunnedAction.isBusy;
    }

    public override void Behave () {
        base.Behave ();

        if ( hitInput.wasStunned ) {
            stunnedAction.TakeHit ( hitInput.lastDamageInfo.Value);
        }
    }

}
