/*
 * Value type carrying one hit from the attacker through the modifiers to the health pool. Because
 * it is a struct, every method that changes it works on a copy and must return or forward it for
 * the change to count.
 */
using UnityEngine;
using System.Text;

public struct DamageInfo {
    public GameObject culprit;
    public DamageType type;
    public float amount;
    public HitResult result;

    public bool isKnockdown;
    public bool isStun;
    public bool isCritical;
    public bool isUnblockable;

    public Vector3 damagePosition;
    public AttackDirection attackDirection;

    public LivingEntity victim;

    public DamageInfo(GameObject culprit, DamageType type, float amount, 
        bool isKnockdown = false, bool isStun = false, bool isCritical = false, bool isUnblockable = false) {
        this.culprit = culprit;
        this.type = type;
        this.amount = amount;
        this.isKnockdown = isKnockdown;
        this.isStun = isStun;
        this.isCritical = isCritical;
        this.isUnblockable = isUnblockable;

        // Starts as MISS; DamageCollider.TakeDamage sets SUCCESS once it accepts a hit.
        this.result = HitResult.MISS;

        // This reads culprit.transform, so culprit must not be null; callers can overwrite the
        // position afterwards.
        this.damagePosition = culprit.transform.position;

        this.attackDirection = AttackDirection.none;

        this.victim = null;
    }

    public override string ToString() {
        var sb = new StringBuilder();
        sb.Append(
            "Culprit: " + (culprit == null ? "<null>" : culprit.name) + 
            " type: " + type +
            " amount: " + amount +
            " victim: " + (victim == null ? "<null>" : victim.type.ToString())
        );
        return sb.ToString();
    }
}
