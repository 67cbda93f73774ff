/*
 * Produces the look direction each frame by blending the camera's forward with the direction to a
 * locked target. When CombatEvents reports an attack start, it locks onto the awareness auto
 * target and runs AutoTarget. AutoTarget ramps targetWeight up to 1, holds it, ramps it back to 0,
 * then clears the lock.
 */
using UnityEngine;
using System.Collections;

public class FocusController : BaseController {

    //inputs
    public FocusInput input;
    public EnemyAwarenessInput enemyAwareness;
    public A_Combat combatAction;

    //fields
    private float targetWeight;
    private Transform lockedTarget;

    public CombatEvents combatEvents;

    protected override void OnEnable () {
        combatEvents.onAttackStarted += OnAttackStart;
    }

    protected override void OnDisable () {
        combatEvents.onAttackStarted -= OnAttackStart;
    }

    protected void Update () {
        // With no locked target, the object's own forward is used, so at weight 0 the result is
        // purely the camera forward.
        Vector3 lookDir = lockedTarget != null ? lockedTarget.position - transform.position : transform.forward;

        Vector3 cameraDir = Camera.main.transform.forward;
        // A weight of 0 gives the camera forward and 1 gives the target direction. A weight of 0.5
        // gives the unnormalized midpoint of the two vectors.
        Vector3 final = Vector3.Lerp ( cameraDir, lookDir, targetWeight );

        input.SetLookDirection ( final );
    }

    private void OnAttackStart () {
        lockedTarget = enemyAwareness.autoTarget == null ? null : enemyAwareness.autoTarget.transform;

        //trigger the auto-target
        StopCoroutine ( "AutoTarget" );
        // Restarting by name means a new attack mid-sequence starts over from the current weight
        // instead of running two sequences at once.
        StartCoroutine ( "AutoTarget" );
    }

    IEnumerator AutoTarget () {
        // Starting from the current weight avoids a jump when an earlier sequence was cut off. A
        // full cycle lasts 0.2 + 0.6 + 0.3 = 1.1 s.
        float start = targetWeight;

        //lerp in (blending with camera focus)
        Timer t = new Timer (0.2f);

        while ( (bool)t ) {
            targetWeight = Mathf.Lerp ( start, 1, t.progress );

            yield return null;
        }

        //maintain
        t = new Timer (0.6f);

        while ( (bool)t ) {
            targetWeight = 1;

            yield return null;
        }

        //lerp out (back to camera focus)
        t = new Timer (0.3f);
        while ( (bool)t ) {
            targetWeight = Mathf.Lerp ( 1, 0, t.progress );

            yield return null;
        }

        targetWeight = 0;

        lockedTarget = null;
    }

}
