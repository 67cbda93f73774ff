/*
 * Sets the completed flag on every listed phase when triggered, without activating any of them.
 */
using System.Collections.Generic;

using UnityEngine;

public class TE_CompleteLevelPhase : TriggeredEvent
{
    public List<LevelPhase> phasesToComplete = new List<LevelPhase>();

    public override void Trigger()
    {
        foreach (var phase in phasesToComplete)
        {
            phase.completed = true;
        }
    }
}
