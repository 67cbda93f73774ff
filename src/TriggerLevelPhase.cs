/*
 * Activates each listed phase when triggered, passing this component as the activator.
 */
using System.Collections.Generic;

public class TriggerLevelPhase : TriggeredEvent
{
    public List<LevelPhase> phasesToStart = new List<LevelPhase>();

    public override void Trigger()
    {
        foreach (var phase in phasesToStart)
        {
            phase.ActivatePhase(this);
        }
    }
}
