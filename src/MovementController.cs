/*
 * Turns the horizontal and vertical axes into an XZ movement vector for MovementInput each frame
 * and decides whether to sprint. Sprint is on while the Sprint button is held, or automatically
 * once raw input has pointed forward long enough. Disabling zeroes both movement and sprint.
 */
using UnityEngine;

public class MovementController : BaseController { 

    public MovementInput movementInput;
    public float autoSprintDot = 0.85f;
    public float autoSprintDuration = 2.0f;

    private float autoSprintWeight;
    private Vector3 movementVector;
    private Vector3 movementVectorRaw;

    protected override void OnDisable () {
        movementInput.SetMovementVector (Vector3.zero);
        movementInput.SetSprinting (false);
    }

    protected void Update () {
        float v = Input.GetAxis ( "Vertical" );
        float h = Input.GetAxis ( "Horizontal" );

        float vRaw = Input.GetAxisRaw ( "Vertical" );
        float hRaw = Input.GetAxisRaw ( "Horizontal" );

        movementVector = new Vector3  ( h, 0, v );
        // The unsmoothed axes are kept only for the auto-sprint direction test.
        movementVectorRaw = new Vector3 ( hRaw, 0, vRaw );

        movementInput.SetMovementVector ( movementVector );

        CheckSprint ();
    }

    private void CheckSprint () {
        bool sprint = Input.GetButton ( "Sprint" );

        if ( !sprint ) {
            // Raw input within about 32 degrees of forward (dot above 0.85) sprints once it has
            // been held for autoSprintDuration.
            float dot = Vector3.Dot ( movementVectorRaw.normalized, Vector3.forward );

            // Zero input normalizes to a zero vector with a dot of 0, so standing still also
            // resets the weight.
            if ( dot > autoSprintDot ) {
                // With the 2 s default at 60 frames per second, each frame adds about 0.0083. Any
                // frame off forward, or with the Sprint button held, resets the weight to 0 and
                // the hold starts over.
                autoSprintWeight += Time.deltaTime / autoSprintDuration;

                if ( autoSprintWeight >= 1 ) {
                    sprint = true;
                }
            }
            else
                autoSprintWeight = 0;
        }
        else
            autoSprintWeight = 0;

        movementInput.SetSprinting ( sprint );
    }

}
