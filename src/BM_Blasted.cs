/*
 * Keeps the blasted state for at least MIN_BLAST_TIME seconds. Each IsValid call that sees a new
 * blast restarts the timer. StartBlasted is called every tick until the timer expires, and
 * StopBlasted is called on deactivation.
 */
using UnityEngine;

public class BM_Blasted : AI_Behaviour {

    private const float MIN_BLAST_TIME = 0.55f; //for now

    public GetHitInput hitInput;
    public A_Blasted blastedAction;

    private Timer blastedTimer;

    protected bool isBeingBlasted {
        get {
            return !blastedTimer.expired;
        }
    }

    public override bool IsValid () {
        bool blasted = hitInput.wasBlasted;

        // A repeated blast replaces the timer, giving a fresh 0.55 s from that call.
        if ( blasted )
            blastedTimer = new Timer (MIN_BLAST_TIME);

        return isBeingBlasted;
    }

    public override void Behave () {
        base.Behave ();

        blastedAction.StartBlasted ();
    }

    protected override void OnDeactivate () {
        blastedAction.StopBlasted ();
    }

}
