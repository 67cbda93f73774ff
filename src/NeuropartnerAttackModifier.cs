/*
 * Scales every hit by a multiplier set at runtime through SetMultiplier; ResetMultiplier restores
 * 1, which leaves the amount unchanged.
 */
using UnityEngine;

public class NeuropartnerAttackModifier : DamageModifier, INeurostat {
    float damageMultiplier = 1;

    public void ResetMultiplier() {
        damageMultiplier = 1;
    }

    public void SetMultiplier(float multiplier) {
        damageMultiplier = multiplier;
    }

    public override DamageInfo Modify(DamageInfo src) {
        src.amount *= damageMultiplier;

        return src;
    }
}
