/*
 * Scales a hit's damage amount by one factor for each less-damage and hardcore switch in the
 * static Cheats class, in that order; god mode then sets the amount to godModeMultiplier outright.
 */
using UnityEngine;

public class CheatDamageModifier : DamageModifier {

    public float hardcoreMultiplier = 1f;
    public float lessDamageMultiplier = 1f;
    public float godModeMultiplier = 1f;

    public override DamageInfo Modify(DamageInfo src) {

        if (Cheats.lessDamage) {
            src.amount *= lessDamageMultiplier;
        }

        if (Cheats.hardcoreMode) {
            src.amount *= hardcoreMultiplier;
        }

        if(Cheats.godMode) {
            src.amount = godModeMultiplier;
        }

        return src;
    }
}
