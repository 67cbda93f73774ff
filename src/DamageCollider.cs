/*
 * Entry point for damage on one collider. It drops self-inflicted hits, marks the hit SUCCESS,
 * passes it through the modifiers in array order, each receiving the previous output, then raises
 * onHit.
 */
using UnityEngine;

public class DamageCollider : MonoBehaviour {
    private Entity _owner;
    private Entity owner {
        get {
            return _owner ?? (_owner = transform.GetComponentInParents<Entity>());
        }
    }

    public readonly EventInfo<DamageInfo> onHit = new EventInfo<DamageInfo>();

    public DamageModifier[] modifiers = new DamageModifier[0];

    public DamageInfo TakeDamage(DamageInfo info) {
        // Self hits return unmodified, so result stays MISS for infos built by the DamageInfo
        // constructor.
        if (owner != null && owner.gameObject != null && info.culprit == owner.gameObject) {
            // you were the cause of your own death, refuse to acknowledge
            return info;
        }

        info.result = HitResult.SUCCESS;

        foreach(var modifier in modifiers) {
            info = modifier.Modify(info);
        }

        onHit.Invoke(info);

        return info;
    }
}
