using UnityEngine;

/// <summary>
/// Multiplies every hit by a fixed factor, 5 by default, and draws an on-screen warning label while
/// enabled.
/// </summary>
public class TESTUberPowerModifier : DamageModifier {

    public float multiplier = 5;

    public override DamageInfo Modify(DamageInfo src) {
        src.amount *= multiplier;

        return src;
    }

    void OnGUI() {
        GUI.Label(new Rect(200, 200, 300, 300), "ACHTUNG: UBER FISTS!\nNO CHARGE ATTACK!\nNO ANNOYING SPRINT!");
    }
}
