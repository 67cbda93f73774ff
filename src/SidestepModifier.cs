using UnityEngine;

/// <summary>
/// While the sidestep is active, turns every hit not marked unblockable into a MISS with zero
/// damage.
/// </summary>
public class SidestepModifier : DamageModifier {

    public BM_Sidestep sidestepMechanic;
    
    public override DamageInfo Modify(DamageInfo src) {
        if (sidestepMechanic.isActive && !src.isUnblockable) {
            src.result = HitResult.MISS;
            src.amount = 0f;
        }

        return src;
    }
}
