/*
 * Base for components fired through Trigger by timers, volumes and phases.
 */
using UnityEngine;

public abstract class TriggeredEvent : MonoBehaviour
{
    public abstract void Trigger();
}
