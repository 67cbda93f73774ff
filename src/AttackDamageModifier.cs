/*
 * Multiplies each hit's damage amount by a configurable factor, and draws a fixed label on every
 * GUI pass.
 */
using UnityEngine;

public class AttackDamageModifier : DamageModifier {

    public float damageMultiplier = 1f;
    
    public override DamageInfo Modify(DamageInfo src) {
        src.amount *= damageMultiplier;
        return src;
    }
    
    void OnGUI () {
        GUI.Label(new Rect(100, 300, 300, 50), "ACHTUNG: JAEGER POWER FISTS!");
    }
}
