/*
 * Multiplies each hit's amount by the value from SetMultiplier; the default and reset value of 1
 * leaves damage unchanged.
 */
using UnityEngine;

public class NeuropartnerDamageModifier : DamageModifier, INeurostat {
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
