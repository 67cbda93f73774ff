/*
 * Keeps a health pool that starts at MAX_HEALTH and is fed by the onHit events of its listed
 * damage colliders. Each accepted hit subtracts its amount and raises the local and global hit
 * events; reaching zero clamps health to 0 and raises the death events once.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class HealthStatus : MonoBehaviour {
    public const float MAX_HEALTH = 100.0f;

    public float health { get; private set; }
    public bool dead {
        get { return health <= 0f; }
    }

    private LivingEntity _entity;
    private LivingEntity entity {
        get {
            return _entity ?? (_entity = transform.GetComponentInParents<LivingEntity>());
        }
    }

    public bool vulnerable = true;

    /// <summary>
    /// onHit fires for every accepted hit, and onDeath only for the hit that takes health to zero
    /// or below; later hits stop at the dead check.
    /// </summary>
    public readonly EventInfo<DamageInfo> onDeath = new EventInfo<DamageInfo>();
    public readonly EventInfo<DamageInfo> onHit = new EventInfo<DamageInfo>();

    public DamageCollider[] damageColliders = new DamageCollider[0];

    private void Awake() {
        health = MAX_HEALTH;
    }

    protected void Start() {
        foreach (var dmgCollider in damageColliders) {
            dmgCollider.onHit.Subscribe(TakeDamage);
        }
    }

    protected void OnDestroy() {
        foreach (var dmgCollider in damageColliders) {
            dmgCollider.onHit.Unsubscribe(TakeDamage);
        }
    }

    public void MaximizeHealth() {
        health = MAX_HEALTH;
    }

    public void TakeDamage(DamageInfo info) {
        info.victim = entity;

        if (!vulnerable) {
            return;
        }

        if (dead) {
            // double kill, for example if you are hurt by many exploding giblets at once
            return;
        }

        // Example: health 15 and amount 20 give -5, which counts as dead and is clamped to 0
        // before onDeath.
        health -= info.amount;
        onHit.Invoke(info);
        GameEvents.OnHit(info);
        if (dead) {
            health = 0f;
            onDeath.Invoke(info);
            GameEvents.OnDeath(info);
        }
    }
}
