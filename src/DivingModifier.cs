/*
 * Cancels every hit while the dive action is busy, turning it into a MISS with zero damage.
 */
using UnityEngine;

public class DivingModifier : DamageModifier {
    public KaijuKnifeheadDive diveAction;

    public override DamageInfo Modify(DamageInfo src) {
        if(diveAction.isBusy) {
            src.result = HitResult.MISS;
            src.amount = 0f;
        }

        return src;
    }
}
