/*
 * Turns a hit into a zero-damage BLOCKED result when at least one listed AI behaviour is active;
 * otherwise the info passes through unchanged.
 */
using UnityEngine;

public class BlockModifier : DamageModifier {
    public AI_Behaviour[] blockBiomechanics;

    public override DamageInfo Modify(DamageInfo src) {

        var isBlocking = false;
        foreach (var aiBehaviour in blockBiomechanics) {
            if (aiBehaviour.isActive) {
                isBlocking = true;
            }
        }

        if (isBlocking) {
            src.result = HitResult.BLOCKED;
            src.amount = 0;
        }
        
        return src;
    }
}
