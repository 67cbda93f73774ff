/*
 * Plays a normal hit reaction for damage that did not stun, and stays valid while the hit action
 * is busy. A hit starts only on a frame that has damage and a recorded DamageInfo.
 */
using UnityEngine;

public class BM_TakeHit : AI_Behaviour {

    public GetHitInput hitInput;
    public A_GetHit hitAction;

    public override bool IsValid () {
        return !hitInput.wasStunned && (hitInput.wasDamaged || hitAction.isBusy);
    }

    public override void Behave () {
        base.Behave ();

        if ( hitInput.wasDamaged ) {

            if ( hitInput.lastDamageInfo.HasValue ) {
                hitAction.TakeHit (hitInput.lastDamageInfo.Value);
            }
        }
    }

}
