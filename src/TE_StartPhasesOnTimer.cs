/*
 * After waitDuration, activates each listed phase and passes this component as the activator.
 */
using System.Collections;
using UnityEngine;

public class TE_StartPhasesOnTimer : TriggeredEvent
{
    public LevelPhase[] phasesToStart;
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

        foreach (var lp in phasesToStart)
        {
            lp.ActivatePhase(this);
        }
    }
}
