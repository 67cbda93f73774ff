/*
 * Applies damage to the DamageCollider components this trigger currently holds as insiders.
 * DealDamage passes the hit through the modifiers in array order and hands the result to each
 * insider, collecting their outcomes. The editor gizmo tints the collider red while anything is
 * inside and green otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AttackCollider : InsiderTrigger<DamageCollider> {

    public Transform owner;

    public DamageType damageType;
    public float damage = 10;

    public DamageModifier[] modifiers = new DamageModifier[0];


    protected override DamageCollider ValidateInsider(Collider c) {
        return c.GetComponentInChildren<DamageCollider>();
    }

    public List<DamageInfo> DealDamage(DamageInfo damageInfo) {
        // With nothing inside, OnMiss fires and the caller gets null, not an empty list.
        if (!insiders.Any()) {
            GameEvents.OnMiss(damageInfo);
            return null;
        }

        var modifiedDamageInfo = damageInfo;
        // Each modifier receives the previous modifier's output.
        foreach (var modifier in modifiers) {
            modifiedDamageInfo = modifier.Modify(modifiedDamageInfo);
        }

        bool wasHit = false;
        var infos = new List<DamageInfo>();
        foreach (var insider in insiders) {
            var info = insider.TakeDamage(modifiedDamageInfo);
            if (info.result != HitResult.MISS) {
                wasHit = true;
            }

            infos.Add(info);
        }

        // Null is returned and OnMiss fires with the unmodified info only when every target
        // reports MISS. Otherwise the returned list keeps the misses beside the hits.
        if (!wasHit) {
            GameEvents.OnMiss(damageInfo);
            return null;
        }

        return infos;
    }

    void OnDrawGizmos() {
        var col = insiders.Any() ? Color.red : Color.green;
        col.a = 0.6f;
        Gizmos.color = col;
        GizmosUtils.DrawCollider(collider);
    }
}
