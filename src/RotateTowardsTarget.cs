/*
 * Turns an object on the horizontal plane: toward its movement while patrolling, toward the combat
 * target otherwise, or keeps its facing when there is neither. Velocity is sampled every 0.5 s by
 * a coroutine started in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateTowardsTarget : MonoBehaviour {
    public AI_B_Patrol patrol;
    public CombatTargeting combatTargeting;

    public float speed = 0.5f;

    Transform _trans;
    public Transform trans {
        get {
            if (_trans == null)
                _trans = transform;
            return _trans;
        }
    }

    protected void Update() {
        Vector3 globalVector = trans.forward;
        INavigationEntity target = combatTargeting.target;
        if (patrol.isActive) {
            // Below a speed of 0.01 (squared 0.0001) the current facing is kept.
            globalVector = velocity.sqrMagnitude >= 0.0001f ? velocity : trans.forward;
        } else if (target != null) {
            globalVector = target.position - trans.position;
        }
        
        globalVector.y = 0.0f;
        
        // Moves a fraction speed × deltaTime of the way each frame: at 0.5 and 60 fps about 0.008.
        trans.forward = Vector3.Lerp(trans.forward, globalVector, speed * Time.deltaTime);
    }

    VelocityTracker veltra;
    Vector3 velocity;
    
    protected void Awake() {
        veltra = new VelocityTracker(trans);
        StartCoroutine(TrackVelocity());
    }
    
    IEnumerator TrackVelocity() {
        while (true) {
            velocity = veltra.velocity;
            Timer wait = new Timer(0.5f);
            while(wait)
                yield return null; 
        }
    }

}
