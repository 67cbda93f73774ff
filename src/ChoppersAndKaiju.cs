/*
 * Runs an escort objective. On activation it spawns choppers along spline trajectories, kaiju at
 * spawn points and pickups, each list in order of activation time measured from activation.
 * Callbacks count chopper kills and kaiju deaths, and losing too many choppers fails the phase.
 * MonitorChoppers completes the phase once enough choppers arrive and no kaiju remain;
 * MonitorKaiju completes it if every kaiju dies first. Each of the two stops the other by name.
 * The shared done flag stops pending spawns once the arrival objective is met.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChoppersAndKaiju : LevelPhase
{
	[System.Serializable]
	public class ChopperSpawnData
	{
		public GameObject chopperPrefab;
		public CurveObject trajectory;
		public float startPosition; 
		/// <summary>
		/// Seconds after phase activation, not after the previous spawn; each list is sorted by
		/// this value before spawning.
		/// </summary>
		public float activationTime;
	}

	[System.Serializable]
	public class KaijuSpawnData
	{
		public GameObject kaijuPrefab;
		public Transform spawnPoint;
		public float activationTime;
	}

	[System.Serializable]
	public class PickupSpawnData
	{
		public GameObject pickupPrefab;
		public Transform spawnPoint;
		public float activationTime;
	}

	public List<ChopperSpawnData> choppersToSpawn = new List<ChopperSpawnData>();
	public List<KaijuSpawnData> kaijuToSpawn = new List<KaijuSpawnData>();
	public List<PickupSpawnData> pickupsToSpawn = new List<PickupSpawnData>();
	List<Entity> choppersSpawned = new List<Entity>();
	List<FollowSpline> splinesSpawned = new List<FollowSpline>();
	private List<Entity> spawnedKaiju = new List<Entity>();
	private List<NavigationPoint> navPoints = new List<NavigationPoint>();

	public int helicopterBonus = 500;
	/// <summary>
	/// Number of choppers that must arrive; having fewer survivors than this fails the phase.
	/// </summary>
	public int objectiveAmount = 2;
	private const int HELI_SCORE = 1000;

	private FlockCreator _flock;
	FlockCreator flock
	{
		get
		{
			if (_flock == null)
			{
				// Looked up lazily and retried on each access while not found; kaiju spawning
				// skips flock registration while this is null.
				_flock = Hierarchy.GetComponentWithTag<FlockCreator>("Managers");
			}

			return _flock;
		}
	}
	
	private int killed = 0, kaijuKilled = 0;
	
	public override void OnActivate()
	{
		base.OnActivate();
		StartCoroutine(SpawnChoppers());
		StartCoroutine(SpawnKaiju());
		StartCoroutine(SpawnPickups());
		StartCoroutine("MonitorChoppers");
		StartCoroutine("MonitorKaiju");
	}
	
	/// <summary>
	/// Callback from the ChopperLogic script of one of our choppers
	/// </summary>
	public void RegisterChopperKill()
	{			
		killed++;
		// Example: with 4 choppers and objectiveAmount 2, the first two kills raise the
		// single-destroyed event, and the third leaves 1 survivor, so the phase fails. failed
		// changes only once, but any later kill raises the all-destroyed event again.
		if ((choppersToSpawn.Count - killed) < objectiveAmount)
		{
			failed = true;
			GameEvents.OnAllHelicoptersDestroyed();
		}
		else
		{
			GameEvents.OnSingleHelicopterDestroyed();
		}
	}
	
	private List<FollowSpline> choppersArrived = new List<FollowSpline>();
	
	bool done = false;
	
	IEnumerator MonitorChoppers()
	{
		while (!done)
		{
			int count = 0;
			foreach(FollowSpline fs in splinesSpawned)
			{
				if (fs != null && fs.arrived)
				{
					count ++;
					// choppersArrived limits each chopper to a single arrival score, since this
					// check repeats every frame.
					if (!choppersArrived.Contains(fs))
					{
						choppersArrived.Add(fs);
						Hierarchy.GetComponentWithTag<Scoring>("Scoring").AddScore(HELI_SCORE);
					}
				}
			}
			// count is recomputed every frame; setting done also makes the spawn coroutines stop
			// after their current wait.
			if (count >= objectiveAmount)
			{
				done = true;
			}
			
			yield return null;
		}

		yield return null;
		// Stopping by name works because MonitorKaiju was started by name; from here completion
		// waits only on no kaiju remaining.
		StopCoroutine("MonitorKaiju");

		bool triggered = false;
		
		//until there are no kaiju left
		EntityManager manager = Hierarchy.GetComponentWithTag<EntityManager>("EntityManager");
		while (!completed)
		{
			int count = 0;
			foreach (Entity e in manager.allEntities)
			{
				if (e.type == EntityType.Kaiju)
					count ++;
			}
			// Counts every entity of kaiju type in the EntityManager, not only the ones spawned by
			// this phase.
			if (count == 0) //done we saved the day!
				completed = true;
			
			yield return null;

			// The saved message is shown only once, after the first frame in which kaiju still
			// remain.
			if (!completed && !triggered)
			{
				Notifications nono = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();
				nono.ShowTimedMessage(Missions.GetNotificationKey(Missions.NotificationKey.notification_mission_briefing), Missions.GetNotificationKey(Missions.NotificationKey.helicopters_saved), Notifications.NotificationType.Attention, 4);
				triggered = true;
			}
		}
	}

	bool activeThreat = true;
	IEnumerator MonitorKaiju()
	{
		while (activeThreat) yield return null;
		
		// Reached once every configured kaiju has died; MonitorChoppers is stopped so it cannot
		// also complete the phase.
		yield return new WaitForSeconds(1);
		StopCoroutine("MonitorChoppers");

		foreach (FollowSpline fs in splinesSpawned)
		{
			// Destroyed choppers compare equal to null in Unity and are skipped; choppers that
			// already arrived were scored in MonitorChoppers.
			if (fs != null && !fs.arrived)
			{
				Debug.Log("Extra score for a safe heli");
				Hierarchy.GetComponentWithTag<Scoring>("Scoring").AddScore(HELI_SCORE);
			}
		}

		Notifications nono = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();
		yield return nono.ShowTimedMessage(Missions.GetNotificationKey(Missions.NotificationKey.notification_mission_briefing), Missions.GetNotificationKey(Missions.NotificationKey.helicopters_safe), Notifications.NotificationType.Attention, 4);
		completed = true;
	}
	
	public void RegisterKaijuKill()
	{	
		kaijuKilled++;
		
		// Example: with 3 configured kaiju, the third death leaves 0 and ends the threat. Kaiju
		// that never spawned because done stopped spawning still count toward the total.
		if ((kaijuToSpawn.Count - kaijuKilled) <= 0)
		{
			activeThreat = false;
		}
	}
	
	void OnSpawn(LivingEntity entity)
	{
		TSM_UltimateTarget utt = entity.GetComponentInChildren<TSM_UltimateTarget>();
		// Only choppers spawned so far supply navigation points, so a kaiju's target depends on
		// when it spawns relative to the choppers.
		utt.ultimateTarget = Arrays.PickRandom(navPoints);
		utt.bonusPoints = helicopterBonus;
	}
	
	IEnumerator SpawnKaiju()
	{
		//sort the kaiju
		kaijuToSpawn.Sort((a, b)=> {return a.activationTime.CompareTo(b.activationTime); });
		//then spawn them in timesequence
		float lastSpawnTime = Time.time;
		
		int i = 0;
		while (i < kaijuToSpawn.Count)
		{
			float timePassed = Time.time - lastSpawnTime;
			// lastSpawnTime is never updated, so activation times of 2 and 5 wait 2 s and then
			// about 3 s more.
			float waitTime = kaijuToSpawn[i].activationTime - timePassed;
			Debug.Log("Spawning started at " + lastSpawnTime.ToString("#0.00") + " - Time passed since: " + timePassed.ToString("#0.00") + " - Remaining: " + waitTime.ToString("#0.00"));
			Timer t = new Timer(waitTime);
			while(t)
			{
				yield return null;
			}
			
			// Checked after the wait, so no further kaiju spawn once the arrival objective is met.
			if (done)
				yield break;
			
			GameObject go = Instantiate(kaijuToSpawn[i].kaijuPrefab, kaijuToSpawn[i].spawnPoint.position, kaijuToSpawn[i].spawnPoint.rotation) as GameObject;
			//create in the managers, so we correctly keep track of them
			LivingEntity comb = go.GetComponentInChildren<LivingEntity>();
			spawnedKaiju.Add(comb);
			comb.healthStatus.onDeath.Subscribe(RegisterKaijuKill);
			
			go.name = go.name + "(" + name + ")";

			if (flock != null)
			{
				IFlockMember flockmember = go.GetComponentInChildren(typeof (IFlockMember)) as IFlockMember;
				flock.AddToFlock(flockmember);
			}

			OnSpawn(comb);
			
			i++;
		}
	}
	
	IEnumerator SpawnPickups()
	{
		//sort the pickups
		pickupsToSpawn.Sort((a, b)=> {return a.activationTime.CompareTo(b.activationTime); });
		//then spawn them in timesequence
		float lastSpawnTime = Time.time;
		
		int i = 0;
		while (i < pickupsToSpawn.Count)
		{
			float timePassed = Time.time - lastSpawnTime;
			float waitTime = pickupsToSpawn[i].activationTime - timePassed;
			Debug.Log("Spawning started at " + lastSpawnTime.ToString("#0.00") + " - Time passed since: " + timePassed.ToString("#0.00") + " - Remaining: " + waitTime.ToString("#0.00"));
			Timer t = new Timer(waitTime);
			while(t)
			{
				yield return null;
			}
			
			if (done)
				yield break;
			
			GameObject go = Instantiate(pickupsToSpawn[i].pickupPrefab, pickupsToSpawn[i].spawnPoint.position, pickupsToSpawn[i].spawnPoint.rotation) as GameObject;
			go.name = go.name + "(" + name + ")";
			
			i++;
		}
	}

	IEnumerator SpawnChoppers()
	{
		//sort the choppers
		choppersToSpawn.Sort((a, b)=> {return a.activationTime.CompareTo(b.activationTime); });
		//then spawn them in timesequence
		float lastSpawnTime = Time.time;
		
		Entity current = null;
		int i = 0;
		while (i < choppersToSpawn.Count)
		{
			ChopperSpawnData spawnData = choppersToSpawn[i];
			float timePassed = Time.time - lastSpawnTime;
			float waitTime = spawnData.activationTime - timePassed;
			Debug.Log("Spawning started at " + lastSpawnTime.ToString("#0.00") + " - Time passed since: " + timePassed.ToString("#0.00") + " - Remaining: " + waitTime.ToString("#0.00"));
			Timer t = new Timer(waitTime);
			while(t)
			{
				yield return null;
			}
			
			if (done)
				yield break;

			// Spawned at the origin; its path comes from the trajectory and start position
			// assigned below.
			GameObject chopper = Instantiate(spawnData.chopperPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			chopper.GetComponentInChildren<ChopperLogic>().SpawnedFrom(this);
			splinesSpawned.Add(chopper.GetComponentInChildren<FollowSpline>());
			
			NavigationPoint np = chopper.GetComponentInChildren<NavigationPoint>();
			navPoints.Add(np);
			// An activated navigation point becomes a candidate target for kaiju spawned after
			// this chopper.
			np.isActive = true;

			FollowSpline follow = chopper.GetComponentInChildren<FollowSpline>();
			follow.curve = spawnData.trajectory;
			follow.start_t = spawnData.startPosition;
			
			current = chopper.GetComponentInChildren<Entity>();
			choppersSpawned.Add(current);
			
			i++;
		}
		
	}
}
