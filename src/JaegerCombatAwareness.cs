/*
 * Logs to the console when a combat event starts or stops. It subscribes in OnEnable and
 * unsubscribes in OnDisable, so messages come only while the component is enabled. Awake disables
 * it, and OnGameStart enables it.
 */
using UnityEngine;

public class JaegerCombatAwareness : MonoBehaviour
{
	private Entity entity;

	private void Awake()
	{
		entity = Hierarchy.GetComponentInParents<Entity>(transform);

		// Start disabled until the game starts
		enabled = false;
	}

	private void OnGameStart()
	{
		enabled = true;
	}

	private void OnEnable()
	{
		GameEvents.onCombatEventStart.Subscribe(OnCombatEventStart);
		GameEvents.onCombatEventStop.Subscribe(OnCombatEventStop);
	}

	private void OnDisable()
	{
		GameEvents.onCombatEventStart.Unsubscribe(OnCombatEventStart);
		GameEvents.onCombatEventStop.Unsubscribe(OnCombatEventStop);
	}

	private void OnCombatEventStart(CombatEvent combatEvent)
	{
		Debug.Log(combatEvent.attacker + " is trying to hit " + combatEvent.target + "!");
	}

	private void OnCombatEventStop(CombatEvent combatEvent)
	{
		Debug.Log(combatEvent.attacker + " has stopped trying to hit " + combatEvent.target + ".");
	}
}
