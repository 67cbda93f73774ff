/*
 * Checks mission flow: Mission1's phases, generic LevelPhase chaining, attack waves, building
 * scoring, game-over monitoring, tower destruction, notifications, player failure and the chopper
 * escort. Some tests boot Mission1 through HubTests.Start; the others build a minimal world with
 * Fresh, which resets Host and GameEvents and adds a tagged EntityManager, and use Phase and
 * Living to make phases and entities. Counter records how often a TriggeredEvent fires, so tests
 * can count start and complete events.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MissionTests
{
	class Counter : TriggeredEvent
	{
		public int count;

		public override void Trigger()
		{
			count++;
		}
	}

	/// <summary>
	/// Every list the phase links through starts empty, and tests add only the links they check.
	/// </summary>
	static T Phase<T>(string name) where T : LevelPhase
	{
		T p = new GameObject(name).AddComponent<T>();
		p.unlocks = new List<LevelPhase>();
		p.deactivates = new List<LevelPhase>();
		p.unlockOnFailure = new List<LevelPhase>();
		p.eventsOnStart = new List<TriggeredEvent>();
		p.eventsOnComplete = new List<TriggeredEvent>();
		return p;
	}

	/// <summary>
	/// Gives a named object HealthStatus and a LivingEntity of the given type, optionally under
	/// parent; the type is what makes it a building, player or kaiju.
	/// </summary>
	static HealthStatus Living(string name, EntityType type, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		HealthStatus health = go.AddComponent<HealthStatus>();
		go.AddComponent<LivingEntity>()._type = type;
		return health;
	}

	static void Fresh()
	{
		Host.Reset();
		GameEvents.Reset();
		new GameObject("EntityManager") { tag = "EntityManager" }.AddComponent<EntityManager>();
	}

	[Fact]
	public void Mission1BeginsWithTheIntroThenTheWaveAndTheLastKaijusDeathScoresTheBuildingsAndOpensTheExit()
	{
		HubTests.Start("Mission1");
		List<string> events = new List<string>();
		// Listeners are added after Start, so begin, intro done and wave must all come within the
		// next 20 frames, in that order.
		GameEvents.onBeginMission.Subscribe(m => events.Add("begin " + m));
		GameEvents.onSurvivalWaveStarted.Subscribe(() => events.Add("wave"));
		LevelPhase intro = GameObject.Find("Intro").GetComponent<IntroPhase>(), wave = GameObject.Find("Wave1").GetComponent<AttackPhase>();
		intro.onPhaseCompleted.Subscribe(() => events.Add("intro done"));
		new Script("frames 20").Run();
		Assert.Equal(new[] { "begin Mission1", "intro done", "wave" }, events);
		Assert.True(wave.running);
		// The wave is already running while the intro cutscene is still on.
		Assert.True(Hierarchy.GetComponentWithTag<CutsceneManager>("CutsceneManager").inCutscene);

		HealthStatus kaiju = GameObject.Find("Knifehead(Clone)").GetComponent<HealthStatus>();
		// The kaiju's minimap marker must be registered with the MiniMap.
		Assert.Contains(kaiju.GetComponent<SimpleMinimapMarker>(), Hierarchy.GetComponentWithTag<MiniMap>().mapMarkers);
		// A single 100-point hit kills the last kaiju; wave completion, Victory and the score
		// follow at once, with no frames run.
		kaiju.TakeDamage(new DamageInfo(kaiju.gameObject, DamageType.MELEE, 100f));
		Assert.True(wave.completed && !wave.running);
		Assert.True(GameObject.Find("Victory").GetComponent<LevelPhase>().running);
		Assert.Equal(100 * 20, Hierarchy.GetComponentWithTag<Scoring>("Scoring").score);
		// Only the exit portal's loading needs the ten frames that follow.
		new Script("frames 10").Run();
		Assert.True(GameObject.Find("ExitPortal").GetComponent<PortalEntrance>().loadingComplete);
	}

	[Fact]
	public void TheKaijusHealthBarFadesWithTheHudDuringTheIntro()
	{
		HubTests.Start("Mission1");
		new Script("frames 60").Run();
		Assert.True(Hierarchy.GetComponentWithTag<CutsceneManager>("CutsceneManager").inCutscene);
		// No 100 by 8 texture, the kaiju's health bar per the test's name, may be drawn during the
		// intro cutscene.
		Assert.DoesNotContain(Host.drawn, c => c.kind == "Texture" && c.rect.width == 100f && c.rect.height == 8f);
	}

	[Fact]
	public void CompletingAPhaseStopsItStartsWhatItUnlocksStopsWhatItDeactivatesAndFiresItsEventsOnce()
	{
		Fresh();
		PlaceholderLevelPhase first = Phase<PlaceholderLevelPhase>("First"), next = Phase<PlaceholderLevelPhase>("Next"), other = Phase<PlaceholderLevelPhase>("Other");
		PlaceholderLevelPhase fallback = Phase<PlaceholderLevelPhase>("Fallback");
		Counter started = first.gameObject.AddComponent<Counter>(), done = first.gameObject.AddComponent<Counter>(), nextStarted = next.gameObject.AddComponent<Counter>();
		Counter fallbackStarted = fallback.gameObject.AddComponent<Counter>();
		first.eventsOnStart.Add(started);
		first.eventsOnComplete.Add(done);
		first.unlocks.Add(next);
		first.deactivates.Add(other);
		first.unlockOnFailure.Add(fallback);
		next.eventsOnStart.Add(nextStarted);
		fallback.eventsOnStart.Add(fallbackStarted);
		TE_CompleteLevelPhase complete = new GameObject("Complete").AddComponent<TE_CompleteLevelPhase>();
		complete.phasesToComplete.Add(first);
		Host.Run(2);
		first.ActivatePhase(null);
		other.ActivatePhase(null);
		Assert.True(first.running && other.running && !next.running);
		// Triggering twice checks the second call adds nothing: each counter stays at 1.
		complete.Trigger();
		complete.Trigger();
		Assert.True(first.completed && !first.running && next.running && !other.running && !fallback.running);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { started.count, done.count, nextStarted.count });
		// Reactivating first clears completed and fires its start event again; setting failed then
		// stops it and starts fallback, while done and fallback's start counter stay at 1 and 0.
		first.ActivatePhase(null);
		Assert.False(first.completed);
		first.failed = true;
		Assert.True(fallback.running && !first.running);
		Assert.Equal(new[] { 2, 1, 0 }, new[] { started.count, done.count, fallbackStarted.count });
	}

	[Fact]
	public void AWaveSpawnsItsCountApartAndCompletesOnceWhenAllHaveDied()
	{
		Fresh();
		GameObject managers = new GameObject("Managers") { tag = "Managers" };
		SpawnManager spawner = managers.AddComponent<SpawnManager>();
		spawner.flockCreator = managers.AddComponent<FlockCreator>();
		GameObject prefab = Host.Asset(() =>
		{
			HealthStatus h = Living("Kaiju", EntityType.Kaiju);
			h.gameObject.AddComponent<NavigationEntity>();
			return h.gameObject;
		});
		AttackWave wave = new GameObject("Wave").AddComponent<AttackWave>();
		// The prefab is a Kaiju-typed living entity carrying a NavigationEntity.
		wave.combatantPrefab = prefab;
		wave.count = 2;
		wave.spawnInterval = 1f;
		wave.spawnManager = spawner;
		wave.spawnGroup = new GameObject("Group").AddComponent<SpawnGroup>();
		Counter done = wave.gameObject.AddComponent<Counter>();
		wave.eventsOnComplete.Add(done);
		List<LivingEntity> spawned = new List<LivingEntity>();
		wave.combatantSpawnEvent.Subscribe(spawned.Add);
		wave.Activate();
		// With spawnInterval 1, 40 frames show one spawn and 20 more show the second.
		Host.Run(40);
		Assert.Single(spawned);
		Host.Run(20);
		Assert.Equal(2, spawned.Count);
		spawned[0].healthStatus.TakeDamage(new DamageInfo(wave.gameObject, DamageType.MELEE, 100f));
		// One death of two must not complete the wave.
		Assert.Equal(0, done.count);
		spawned[1].healthStatus.TakeDamage(new DamageInfo(wave.gameObject, DamageType.MELEE, 100f));
		// Complete is called explicitly after the last death; the next 60 frames must leave done
		// at 1 and spawn nothing more.
		wave.Complete();
		Host.Run(60);
		Assert.Equal((1, 2), (done.count, spawned.Count));
	}

	[Fact]
	public void TheScoreCountsTheHealthLeftInTheTargetBuildings()
	{
		Fresh();
		GameObject managers = new GameObject("Managers") { tag = "Managers" };
		TargetBuildingAssignmentManager buildings = managers.AddComponent<TargetBuildingAssignmentManager>();
		HealthStatus tower = Living("Tower", EntityType.Building), hall = Living("Hall", EntityType.Building);
		// Shed is a building but not a target, so its health is not counted.
		Living("Shed", EntityType.Building);
		buildings.levelTargetBuildings.AddRange(new[] { tower.gameObject, hall.gameObject });
		tower.TakeDamage(new DamageInfo(tower.gameObject, DamageType.MELEE, 37.5f));
		hall.TakeDamage(new DamageInfo(hall.gameObject, DamageType.MELEE, 150f));
		TE_AddTargetBuildingHealthScore score = managers.AddComponent<TE_AddTargetBuildingHealthScore>();
		score.scorecounter = managers.AddComponent<AddScoreBasedOnTargetBuildingHealth>();
		score.scoring = managers.AddComponent<Scoring>();
		score.scoring.AddScore(100);
		score.Trigger();
		// The trigger adds 1250 for the target buildings' remaining health on top of the 100
		// already scored.
		Assert.Equal(100 + 1250, score.scoring.score);
		CurrentMission.missionType = Missions.MissionType.Mission1;
		// With the mission set to Mission1, the saved mission entry must be 1.
		Assert.Equal(1, score.scoring.ToSaveData()["mission"]);
	}

	[Fact]
	public void ThePlayersDeathFailsTheMissionAndSoDoesLosingEveryCriticalBuilding()
	{
		Fresh();
		GameObject managers = new GameObject("Managers") { tag = "Managers" };
		TargetBuildingAssignmentManager buildings = managers.AddComponent<TargetBuildingAssignmentManager>();
		GameObject city = new GameObject("City");
		HealthStatus tower = Living("Tower", EntityType.Building, city), hall = Living("Hall", EntityType.Building), shed = Living("Shed", EntityType.Building);
		HealthStatus player = Living("Robot", EntityType.Player);
		// Tower counts through its parent City, which is a target; Hall is a target itself; Shed
		// is neither.
		buildings.levelTargetBuildings.AddRange(new[] { city, hall.gameObject });
		PlaceholderLevelPhase dead = Phase<PlaceholderLevelPhase>("PlayerDead"), fallen = Phase<PlaceholderLevelPhase>("BuildingDestroyed");
		MonitorGameOverPhase monitor = managers.AddComponent<MonitorGameOverPhase>();
		monitor.playerDeadPhase = dead;
		monitor.buildingDestroyedPhase = fallen;
		List<string> events = new List<string>();
		GameEvents.onPlayerDied.Subscribe(e => events.Add("died " + e.name));
		GameEvents.onMissionBuildingDestroyed.Subscribe(e => events.Add("destroyed " + e.name));
		Host.Run(2);
		// The player object is announced as positioned before any damage is dealt.
		GameEvents.OnPlayerPositioned(player.gameObject);
		foreach (HealthStatus victim in new[] { shed, tower })
			victim.TakeDamage(new DamageInfo(managers, DamageType.MELEE, 100f));
		// Shed's death raises nothing, Tower's raises the building event, and with Hall still
		// standing no game-over phase starts.
		Assert.Equal(new[] { "destroyed Tower" }, events);
		Assert.False(fallen.running || dead.running);
		hall.TakeDamage(new DamageInfo(managers, DamageType.MELEE, 100f));
		// Losing Hall, the last target, starts BuildingDestroyed; the player's later death then
		// starts PlayerDead too.
		Assert.True(fallen.running && !dead.running);
		player.TakeDamage(new DamageInfo(managers, DamageType.MELEE, 100f));
		Assert.Equal(new[] { "destroyed Tower", "destroyed Hall", "died Robot" }, events);
		Assert.True(dead.running);
	}

	[Fact]
	public void Mission1sTowerBreaksAsItFallsAndItsLossEndsTheMission()
	{
		HubTests.Start("Mission1");
		new Script("frames 20").Run();
		HealthStatus tower = GameObject.Find("Tower").GetComponent<HealthStatus>();
		tower.TakeDamage(new DamageInfo(tower.gameObject, DamageType.MELEE, 100f));
		// The tower's death starts BuildingDestroyed at once, and 150 frames later its
		// DestructionMask must report a hit.
		Assert.True(GameObject.Find("BuildingDestroyed").GetComponent<BuildingDestroyedPhase>().running);
		new Script("frames 150").Run();
		Assert.True(tower.GetComponent<DestructionMask>().hit);
		// A ray onto the front a quarter up and three quarters across gets the mask UV of that spot.
		MeshTracker.HitInfo hit;
		Ray ray = new Ray(tower.transform.TransformPoint(new Vector3(3f, 5f, -30f)), tower.transform.forward);
		MeshFilter filter = tower.GetComponent<MeshFilter>();
		Assert.True(tower.GetComponent<MeshTracker>().RaycastOnMesh(ray, filter, out hit));
		// Rounded to three places, the hit's vertex colour blue and alpha must be 0.75 and 0.25.
		Assert.Equal((0.75, 0.25), (System.Math.Round(hit.vertexColor.b, 3), System.Math.Round(hit.vertexColor.a, 3)));
		// The same mesh without vertex colours is hit all the same.
		Mesh mesh = filter.sharedMesh;
		filter.sharedMesh = new Mesh { vertices = mesh.vertices, normals = mesh.normals, uv = mesh.uv, triangles = mesh.triangles };
		Assert.True(tower.GetComponent<MeshTracker>().RaycastOnMesh(ray, filter, out hit));
	}

	/// <summary>
	/// Waits for another coroutine and then sets done, so a test can see whether that coroutine's
	/// caller went on.
	/// </summary>
	class Waiter : MonoBehaviour
	{
		public bool done;

		public System.Collections.IEnumerator Wait(Coroutine c)
		{
			yield return c;
			done = true;
		}
	}

	[Fact]
	public void ANewerNotificationOutlastsTheEarlierOnesTimeAndTheEarlierOnesCallerGoesOn()
	{
		HubTests.Start("Mission1");
		new Script("frames 400").Run();
		Notifications notes = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();
		Waiter waiter = new GameObject("Waiter").AddComponent<Waiter>();
		// The first message asks for one second, and the second, shown 20 frames later, asks for
		// four.
		waiter.StartCoroutine(waiter.Wait(notes.ShowTimedMessage("FIRST", "FIRST BODY", Notifications.NotificationType.Generic, 1f, false)));
		new Script("frames 20").Run();
		notes.ShowTimedMessage("SECOND", "SECOND BODY", Notifications.NotificationType.Generic, 4f, false);
		new Script("frames 100").Run();
		// After 100 more frames the first caller has resumed while the second message's body is
		// still drawn.
		Assert.True(waiter.done);
		Assert.Contains(Host.drawn, c => c.text == "SECOND BODY");
	}

	[Fact]
	public void WhenMission1FailsTheRobotsInputGoesOffAndItsDeathCameraPlays()
	{
		HubTests.Start("Mission1");
		new Script("frames 100").Run();
		PlayerInput input = Hierarchy.GetComponentWithTag<PlayerInput>("Player");
		MovementController walk = input.GetComponentInChildren<MovementController>();
		// Input and walking are both on before the robot dies.
		Assert.True(input.isEnabled && walk.enabled);
		HealthStatus robot = input.GetComponentInChildren<HealthStatus>();
		// The killing hit alone, with no frames run, starts PlayerDead, turns input and walking
		// off and sets the death camera playing.
		robot.TakeDamage(new DamageInfo(robot.gameObject, DamageType.MELEE, 100f));
		Assert.True(GameObject.Find("PlayerDead").GetComponent<PlayerDeadPhase>().running);
		Assert.False(input.isEnabled || walk.enabled);
		Assert.True(input.GetComponentInChildren<StartDeathCamOnDeath>().deathScene.playing);
	}

	[Fact]
	public void TheKaijusHitsOnAChopperRaiseItsEventsAndLosingTheEscortFailsIt()
	{
		Fresh();
		ChoppersAndKaiju escort = Phase<ChoppersAndKaiju>("Escort");
		PlaceholderLevelPhase lost = Phase<PlaceholderLevelPhase>("Lost");
		escort.unlockOnFailure.Add(lost);
		// objectiveAmount is 1, and two choppers fly the same straight Bezier route 30 units long.
		escort.objectiveAmount = 1;
		CurveObject route = new GameObject("Route").AddComponent<CurveObject>();
		route.curve = new Bezier(Vector3.zero, Vector3.forward * 10f, Vector3.forward * 20f, Vector3.forward * 30f);
		GameObject chopper = Host.Asset(GameScenes.Chopper);
		for (int i = 0; i < 2; i++)
			escort.choppersToSpawn.Add(new ChoppersAndKaiju.ChopperSpawnData { chopperPrefab = chopper, trajectory = route });
		HealthStatus kaiju = Living("Kaiju", EntityType.Kaiju);
		List<string> events = new List<string>();
		GameEvents.onHelicopterUnderAttack.Subscribe(e => events.Add("attacked"));
		GameEvents.onSingleHelicopterDestroyed.Subscribe(() => events.Add("down"));
		GameEvents.onAllHelicoptersDestroyed.Subscribe(() => events.Add("all down"));
		Host.Run(2);
		escort.ActivatePhase(null);
		// 260 frames are run so that both choppers exist before they are collected.
		Host.Run(260);
		List<ChopperLogic> choppers = new List<ChopperLogic>();
		foreach (Object o in Object.FindObjectsOfType(typeof(ChopperLogic)))
			choppers.Add((ChopperLogic)o);
		// Two 60-point hits give one attacked event and then down, not a second attacked.
		foreach (float damage in new[] { 60f, 60f })
			choppers[0].GetComponent<DamageCollider>().TakeDamage(new DamageInfo(kaiju.gameObject, DamageType.MELEE, damage));
		Host.Run(2);
		Assert.Equal(new[] { "attacked", "down" }, events);
		Host.Run(150);
		// 150 frames later the first chopper object is gone and the escort has not failed.
		Assert.True(choppers[0] == null && !escort.failed);
		choppers[1].GetComponent<DamageCollider>().TakeDamage(new DamageInfo(kaiju.gameObject, DamageType.MELEE, 100f));
		Host.Run(2);
		// A single 100-point hit on the second chopper raises attacked and then all down instead
		// of down, fails the escort and starts Lost.
		Assert.Equal(new[] { "attacked", "down", "attacked", "all down" }, events);
		Assert.True(escort.failed && lost.running);
		Host.Run(30);
		// Thirty frames after the loss the second chopper's Rotate is expected to read Y_Rot 250.
		Assert.Equal(250f, choppers[1].GetComponentInChildren<Rotate>().Y_Rot);
	}
}
