/*
 * Acts only during a sprint attack: with probability chanceAtCancellation the hit becomes BLOCKED
 * with its amount unchanged; otherwise it is scaled by multiplier and forced to knock down.
 */
using UnityEngine;

public class SprintAttackModifier : DamageModifier {
    public BM_SprintAttack sprintAttackMechanic;
    public float multiplier = 1f;
    public float chanceAtCancellation = 0.5f;

    public override DamageInfo Modify(DamageInfo src) {
        if (!sprintAttackMechanic.isActive) { return src; }

        if (Random.value < chanceAtCancellation) {
            src.result = HitResult.BLOCKED;
            return src;
        }

        src.amount *= multiplier;
        src.isKnockdown = true;

        return src;
    }
}
