/*
 * Scales damage by damageMultiplier only when the culprit's hierarchy holds an Entity of the
 * configured type; otherwise the info passes through unchanged.
 */
using UnityEngine;

public class DM_MultiplyForType : DamageModifier {
    public EntityType type = EntityType.Kaiju;
    public float damageMultiplier = 1f;

    public override DamageInfo Modify(DamageInfo src) {
        Entity culp = src.culprit.GetComponentInChildren<Entity>();
        if (culp != null && culp.type == this.type) {
            src.amount *= damageMultiplier;
        }
        return src;
    }
}
