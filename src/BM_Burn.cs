/*
 * Keeps the burn state for at least MIN_BURN_TIME seconds after each burn hit. IsValid restarts
 * the timer on a new burn, Behave calls StartBurning every tick, and deactivation calls
 * StopBurning.
 */
using UnityEngine;

public class BM_Burn : AI_Behaviour {

    private const float MIN_BURN_TIME = 0.55f;

    public GetHitInput hitInput;
    public A_Burn burn;

    private Timer burnTimer;

    protected bool isBurning {
        get {
            return !burnTimer.expired;
        }
    }

    public override bool IsValid () {
        bool wasBurned = hitInput.wasBurned;

        if ( wasBurned )
            burnTimer = new Timer (MIN_BURN_TIME);

        return isBurning;
    }

    public override void Behave () {
        base.Behave ();

        burn.StartBurning ();
    }

    protected override void OnDeactivate () {
        burn.StopBurning ();
    }

}
