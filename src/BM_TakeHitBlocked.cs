/*
 * Valid while the blocked-hit action is busy, or when a blocked hit arrives while block is held.
 * Each tick that has a recorded DamageInfo passes it to the action.
 */
using UnityEngine;

public class BM_TakeHitBlocked : AI_Behaviour {

    public GetHitInput hitInput;
    public CombatInput combatInput;
    public A_GetHitBlocked hitAction;

    public override bool IsValid () {
        if ( hitAction.isBusy )
            return true;

        return hitInput.wasBlocked && combatInput.block;
    }

    public override void Behave () {
        base.Behave ();

        if ( hitInput.lastDamageInfo.HasValue ) {
            hitAction.TakeHit (hitInput.lastDamageInfo.Value);
        }
    }

}
