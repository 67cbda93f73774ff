/*
 * Keeps a swim movement vector that is bent toward local forward by sprintMagnitude and drawn as
 * an arrow gizmo. MoveInDirection sets the vector and crossfades the swim animation, and Stop
 * clears it.
 */
using UnityEngine;

public class A_Swim : BaseAction {

    //monitored state
    public float sprintMagnitude {
        get;
        private set;
    }

    public bool sprinting {
        get;
        private set;
    }

    public float movementMagnitude {
        get {
            return movementVector.magnitude;
        }
    }

    public float movementAngle {
        get;
        private set;
    }

    public float combatWeight {
        get;
        private set;
    }

    //shared components
    public Animation animator;

    //movement
    public string swimAnimation;
    private Vector3 movementVector;

    //animation
    public int movementAnimationLayer = 1;
    public float toSprintDuration = 1;
    public float fromSprintDuration = 1;

    public void Stop () {
        movementVector = Vector3.zero;
    }

    public void MoveInDirection ( Vector3 inputDirection ) {
        // Slerp with t = sprintMagnitude: at 0 the input direction is kept, at 1 the result is
        // straight forward, and values between turn it partway.
        movementVector = Vector3.Slerp (inputDirection, Vector3.forward, sprintMagnitude);

        animator.CrossFade (swimAnimation, 0.2f);
    }

    public void Swim () {
        
    }

    private void UpdateAnimation () {
        
    }

    protected void OnDrawGizmos () {
        Gizmos.color = Color.cyan;

        // The arrow is drawn in this object's local space, with the vector scaled by 500.
        Gizmos.matrix = transform.localToWorldMatrix;
        GizmosUtils.DrawArrowXZ ( Vector3.zero, movementVector * 500, 30, 50 );
    }

}
