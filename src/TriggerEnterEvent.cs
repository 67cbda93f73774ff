/*
 * One-shot trigger volume: the first collider of any kind that enters after activation fires every
 * listed event, and later entries are ignored.
 */
using UnityEngine;

public class TriggerEnterEvent : AttackWaveEvent
{
    public TriggeredEvent[] eventsToTrigger;
    bool triggered = false;

    void OnTriggerEnter(Collider other)
    {
        if (!activated || triggered) return;
        foreach (var triggeredEvent in eventsToTrigger)
        {
            triggeredEvent.Trigger();
        }
        triggered = true;
    }
}
