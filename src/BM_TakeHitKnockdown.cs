/*
 * Valid on a knockdown hit or while the knockdown action is busy. The hit is passed to the action
 * only on the frame of the knockdown.
 */
using UnityEngine;

public class BM_TakeHitKnockdown : AI_Behaviour {

    public GetHitInput hitInput;
    public A_GetHitKnockdown knockdownAction;

    public override bool IsValid () {
        return hitInput.wasKnockedDown || knockdownAction.isBusy;
    }

    public override void Behave () {
        base.Behave ();

        if ( hitInput.wasKnockedDown ) {
            knockdownAction.TakeHit ( hitInput.lastDamageInfo.Value);
        }
    }

}
