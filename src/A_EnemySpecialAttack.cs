/*
 * Abstract base for enemy special attacks: subclasses supply Activate, which returns a Unity
 * coroutine over the given targets, plus Deactivate and isBusy, and they share the animator, range
 * and maxDotAngle settings.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class A_EnemySpecialAttack : BaseAction
{
    public enum AttackType
    {
        None,
        Slot_0,
        Slot_1,
        Slot_2,
        Slot_3
    }

    public Animation animator;
    public Range range = new Range(2, 50);
    public float maxDotAngle = .2f;

    protected LivingEntity _owner;

    protected LivingEntity owner
    {
        // Found in the parents on first access and cached afterwards.
        get { return _owner = _owner ?? Hierarchy.GetComponentInParents<LivingEntity>(transform); }
    }

    public abstract UnityEngine.Coroutine Activate(IEnumerable<Entity> targets);
    public abstract void Deactivate();
    public abstract bool isBusy { get; protected set; }
}
