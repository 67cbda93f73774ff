/*
 * Raises the survival-wave-started game event each time it is triggered.
 */
using UnityEngine;

public class TE_SendKaijuWaveStarted : TriggeredEvent
{
	public override void Trigger()
	{
        GameEvents.OnSurvivalWaveStarted();
	}
}
