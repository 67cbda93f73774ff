/*
 * Triggers its activation events and completes itself one frame later, so any phases it unlocks
 * start right after.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class IntroPhase : LevelPhase
{
	public TriggeredEvent[] eventsOnActivate;
	public TriggeredEvent[] eventsOnComplete;

	public override void OnActivate()
	{
		StartCoroutine("StartPlay");

		foreach (TriggeredEvent e in eventsOnActivate)
		{
			e.Trigger();
		}
	}

	IEnumerator StartPlay()
	{
		yield return null;
		completed = true;
	}
}
