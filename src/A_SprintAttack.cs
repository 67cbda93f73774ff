/*
 * Runs a two-stage sprint attack as a coroutine. First the start animation is crossfaded in and
 * waited on. Damage is then dealt through the attack collider, and the hit animation plays before
 * StopAttack ends the attack. isBusy blocks a second start and tells DetermineHitResult whether
 * the attack is still live. CombatEvents is told when the attack starts, when it ends and for each
 * target damaged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class A_SprintAttack : MonoBehaviour {

    [Serializable]
    public class AttackAnimationSet {
        public DamageDescription damageDescription;

        public string startAnimation;
        public string hitAnimation;
    }

    //animator
    public Animation animator;
    public Transform owner;

    //attack collider
    public AttackCollider attackCollider;
    public AttackAnimationSet attackSequence;

    //state properties
    public bool isBusy {
        get;
        set;
    }

    //animation helpers
    private AnimationState animationState;
    private string currentAnimation;

    //feedback
    public CombatEvents combatEvents;

    /// <summary>
    /// While an attack is running the request is ignored, so calling this every frame does not
    /// restart it.
    /// </summary>
    public void SprintAttack () {
        if ( isBusy )
            return;
        
        // Any earlier run is stopped by name before a new one starts, so at most one
        // DoSprintAttack coroutine runs at a time.
        StopCoroutine ("DoSprintAttack");
        StartCoroutine ("DoSprintAttack");
    }

    IEnumerator DoSprintAttack () {
        isBusy = true;

        //start animation
        currentAnimation = attackSequence.startAnimation;

        animationState = animator [currentAnimation];
        // Rewinding to zero makes the wait loop measure this play from its start rather than from
        // where an earlier play left off.
        animationState.normalizedTime = 0;

        // The clip fades in over 0.2 s. The loop below then yields one frame at a time until the
        // clip stops playing or reaches normalizedTime 1.
        animator.CrossFade (currentAnimation, 0.2f);

        combatEvents.OnAttackStarted ();

        //wait
        while ( animator.IsPlaying (currentAnimation) && animationState.normalizedTime < 1.0f ) {
            yield return null;
        }

        //deal damage
        DetermineHitResult ();

        //hit animation
        currentAnimation = attackSequence.hitAnimation;

        animationState = animator [currentAnimation];
        animationState.normalizedTime = 0;

        // The hit clip cuts in with no fade, straight after damage is dealt.
        animator.CrossFade (currentAnimation, 0f);

        //wait
        while ( animator.IsPlaying (currentAnimation) && animationState.normalizedTime < 1.0f ) {
            yield return null;
        }

        StopAttack ();
    }

    public void StopAttack () {
        StopCoroutine ("DoSprintAttack");

        combatEvents.OnAttackEnded ();

        animator.Blend (currentAnimation, 0, 0.2f);

        isBusy = false;
    }

    /// <summary>
    /// Returns MISS without touching the collider if the attack was stopped. Otherwise it deals
    /// damage, reports each hit, and returns the highest result among the hits by enum order. For
    /// example, hits of MISS and a higher value return the higher value.
    /// </summary>
    private HitResult DetermineHitResult () {
        if ( !isBusy )
            return HitResult.MISS;

        DamageInfo damageInfo = attackSequence.damageDescription.GetDamageInfo (owner.gameObject);
        var hits = attackCollider.DealDamage (damageInfo);

        if ( hits != null ) {
            foreach ( DamageInfo hi in hits ) {
                combatEvents.OnDamageDealt (hi);
            }
        }

        if ( hits == null ) {
            return HitResult.MISS;
        }

        var results = from hi in hits select hi.result;

        HitResult hr = HitResult.MISS;

        foreach ( var result in results ) {
            if ( result > hr ) {
                hr = result;
            }
        }

        return hr;
    }
}
