/*
 * Serializable attack template; GetDamageInfo combines it with a culprit into a fresh DamageInfo,
 * which starts as a MISS at the culprit's position.
 */
using System;
using UnityEngine;

[Serializable]
public class DamageDescription {
    public DamageType type = DamageType.MELEE;

    public bool isKnockdown = false;
    public bool isStun = false;
    public bool isCritical = false;
    public bool isUnblockable = false;

    public float damageAmount = 10f;

    public DamageInfo GetDamageInfo(GameObject culprit) {
        return new DamageInfo(culprit, type, damageAmount, isKnockdown, isStun, isCritical, isUnblockable);
    }
}
