/*
 * Chooses and runs an enemy's special attacks. GetBind returns the first bind whose attack range
 * holds the distance from this enemy's navigation entity to the target, so list order sets
 * priority. Activate, unless some attack is still busy, runs the first bind of the requested type
 * through DoActivateMove, which holds currentMove while the attack runs on targets taken from the
 * targeting input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpecialMoveManager : MonoBehaviour {
    [Serializable]
    public class SpecialAttackBind {
        public A_EnemySpecialAttack attack;
        public A_EnemySpecialAttack.AttackType attackType;
    }
    
    public TargetInput targeting;

    public List<SpecialAttackBind> specialAttacks = new List<SpecialAttackBind>();

    protected NavigationEntity _navigationEntity;
    protected NavigationEntity navigationEntity {
        // Looked up in parent objects on first use and cached.
        get { return _navigationEntity = _navigationEntity ?? Hierarchy.GetComponentInParents<NavigationEntity>(transform); }
    }

    public bool IsInRange(INavigationEntity target){
        A_EnemySpecialAttack.AttackType type = GetBind (target);
        return type != A_EnemySpecialAttack.AttackType.None;
    }
    
    public A_EnemySpecialAttack.AttackType GetBind(INavigationEntity target){
        foreach (SpecialAttackBind bind in specialAttacks) {
            Range range = bind.attack.range;
            if(range.InRange(navigationEntity.position, target.position))
                return bind.attackType; // first found
        }
        return A_EnemySpecialAttack.AttackType.None;
    }
    
    A_EnemySpecialAttack currentMove;
    bool _specialMoveActive;
    public bool specialMoveActive {
        get {
            // Recomputed on every read: true while any bound attack reports busy, whether or not
            // it was started here.
            _specialMoveActive = false;
            foreach (SpecialAttackBind bind in specialAttacks)
                if (bind.attack.isBusy)
                    _specialMoveActive = true;
            return _specialMoveActive; 
        }
    }

    public void Activate(A_EnemySpecialAttack.AttackType attackType) {
        if (specialMoveActive)
            return;
        
        foreach (SpecialAttackBind bind in specialAttacks) {
            if (bind.attackType == attackType) {
                ActivateMove(bind.attack);
                return;
            }
        }
    }

    /// <summary>
    /// Receives an event name and forwards it by SendMessage only to the attack currently running.
    /// </summary>
    void SpecialMove(string evt) {
        if (currentMove != null)
            currentMove.SendMessage(evt);
    }

    void ActivateMove(A_EnemySpecialAttack attack) {
        // Started by name so that StopCoroutine by name can cancel a previous run first.
        StopCoroutine("DoActivateMove");
        StartCoroutine("DoActivateMove", attack);
    }

    IEnumerator DoActivateMove(A_EnemySpecialAttack attack) {
        currentMove = attack;

        IEnumerable<Entity> targets = GetTargetsForSpecialMove(attack);
        yield return attack.Activate(targets);

        currentMove = null;
    }

    public IEnumerable<Entity> GetTargetsForSpecialMove(A_EnemySpecialAttack attack) {
        return targeting.GetEntities(attack.range, attack.maxDotAngle);
    }

    public void Deactivate() {
        // Stopping the coroutine skips its own reset of currentMove, so it is cleared here.
        StopCoroutine("DoActivateMove");
        if (currentMove != null)
            currentMove.Deactivate();
        currentMove = null;
    }
}
