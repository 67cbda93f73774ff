using UnityEngine;

/// <summary>
/// Spawns up to helicopterWaves helicopter groups one after another. One spawns at Start, and
/// another spawns whenever a single helicopter is destroyed or a group finishes its path.
/// </summary>
public class HelicopterSpawner : MonoBehaviour {

	public GameObject helicopterGroup;
	public int helicopterWaves;

	int currentWave = 0;

	// Use this for initialization
	void Start () {
		GameEvents.onSingleHelicopterDestroyed.Subscribe(OnHelicopterDestroyed);
		GameEvents.onHelicopterFinishedPath.Subscribe(OnHelicopterFinishedPath);

		SpawnHelicopterGroup();
	}

	void OnDestroy () {
		GameEvents.onSingleHelicopterDestroyed.Unsubscribe(OnHelicopterDestroyed);
		GameEvents.onHelicopterFinishedPath.Unsubscribe(OnHelicopterFinishedPath);
	}

	void OnHelicopterDestroyed()
	{
		Debug.Log("Destroyed");
		SpawnHelicopterGroup();
	}

	void OnHelicopterFinishedPath(Entity entity)
	{
		Debug.Log("Finished path", entity);
		SpawnHelicopterGroup();
	}

	void SpawnHelicopterGroup()
	{
		// Each event uses up a wave. With 3 waves, the start spawn and the next two events spawn
		// groups, and later events spawn nothing.
		if (currentWave >= helicopterWaves)
		{
			return;
		}

		Instantiate(helicopterGroup, transform.position, transform.rotation);
		currentWave++;
	}
}
