/*
 * Validity follows the component's enabled flag, which Awake clears, so the behaviour stays
 * invalid until something enables it. Activation and deactivation start and stop the intro action.
 */
using UnityEngine;

public class BM_Introduction : AI_Behaviour {

    public A_Introduction introAction;

    protected void Awake () {
        enabled = false;
    }

    public override bool IsValid () {
        return enabled;
    }

    protected override void OnActivate () {
        introAction.Activate ();
    }

    protected override void OnDeactivate () {
        introAction.Deactivate ();
    }
}
