/*
 * After waitDuration, calls Trigger on each listed event in order.
 */
using System.Collections;
using UnityEngine;

public class TE_TriggerEventsOnTimer : TriggeredEvent
{
    public TriggeredEvent[] eventsToTrigger;
    public float waitDuration = 1f;

    public override void Trigger()
    {
        StartCoroutine("WaitAndTrigger");
    }

    IEnumerator WaitAndTrigger()
    {
        var t = new Timer(waitDuration);

        // Yields once per frame for as long as the Timer converts to true.
        while (t)
        {
            yield return null;
        }

        foreach (var te in eventsToTrigger)
        {
            te.Trigger();
        }
    }
}
