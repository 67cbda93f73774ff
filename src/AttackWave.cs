using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Spawns count combatants through the spawn manager, spawnInterval seconds apart, and completes
// once all of them have died, triggering eventsOnComplete.
public class AttackWave : MonoBehaviour
{
	public GameObject combatantPrefab;
	public int count = 1;
	public float spawnInterval = 2f;
	public SpawnManager spawnManager;
	public SpawnGroup spawnGroup;
	public List<TriggeredEvent> eventsOnComplete = new List<TriggeredEvent>();

	public readonly EventInfo<LivingEntity> combatantSpawnEvent = new EventInfo<LivingEntity>();

	bool active;
	int killed;

	public void Activate()
	{
		StopCoroutine("Spawn");
		active = true;
		killed = 0;
		StartCoroutine("Spawn");
	}

	IEnumerator Spawn()
	{
		for (int i = 0; i < count; i++)
		{
			LivingEntity combatant = spawnManager.Spawn(combatantPrefab, spawnGroup, true).GetComponentInChildren<LivingEntity>();
			combatant.healthStatus.onDeath.Subscribe(OnCombatantDied);
			combatantSpawnEvent.Invoke(combatant);
			yield return new WaitForSeconds(spawnInterval);
		}
	}

	void OnCombatantDied()
	{
		if (++killed >= count)
			Complete();
	}

	// Stops spawning; the completion events fire once per activation.
	public void Complete()
	{
		if (!active)
			return;
		active = false;
		StopCoroutine("Spawn");
		foreach (TriggeredEvent e in eventsOnComplete)
			e.Trigger();
	}
}
