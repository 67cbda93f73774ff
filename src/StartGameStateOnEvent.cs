/*
 * When a mission of the configured type begins, activates the configured level phase and passes
 * this component as the activator.
 */
using System;
using static Missions;
using UnityEngine;

public class StartGameStateOnEvent : MonoBehaviour
{

	public MissionType eventType;
	public LevelPhase state;

	private void OnEnable()
	{
		GameEvents.onBeginMission.Subscribe(OnBeginMission);
	}

	private void OnDisable()
	{
		GameEvents.onBeginMission.Unsubscribe(OnBeginMission);
	}

	private void OnBeginMission(MissionType type)
	{
		if (type == eventType)
		{
			state.ActivatePhase(this);
		}
	}
}
