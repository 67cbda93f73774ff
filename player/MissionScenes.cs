using System.Collections.Generic;
using UnityEngine;
using static Build;
using Mode = HudAlphaManager.Mode;

// Mission 1: the way in from the simulator room's portal, the fight's arena, and the mission around it (its HUD and
// minimap, the target building, the helicopters, the wave, the cutscenes and the phases from its begin to its end),
// and the end-game room that its exit portal opens onto.
public static partial class GameScenes
{
	static void Mission1()
	{
		MissionEntry();
		Arena();
		MissionPhases();
	}

	// The phases: the mission's begin starts the intro, which starts the wave (and, a while later, the power moves'
	// notice); the wave's last death completes it and the victory scores the standing buildings and opens the exit
	// portal. The player's death fails the mission, so does the fall of the tower, or losing the escort the pier calls.
	static void MissionPhases()
	{
		Scoring scoring = Obj("Scoring", "Scoring").Add<Scoring>();
		MissionHUD(scoring);
		TargetBuildingAssignmentManager buildings = Hierarchy.GetComponentWithTag<TargetBuildingAssignmentManager>("Managers");
		buildings.levelTargetBuildings.Add(TargetBuilding(new Vector3(0f, 0f, -40f)));
		Warehouse(new Vector3(24f, 0f, -26f));
		Walker("EndGameController", "EndGameController", null).Posed(new Vector3(0f, 1f, -10f)).layer = 2;
		Obj("Music").Add<MissionMusic>(m => m.music = Sound("mission1_music", 120f));
		Obj("CameraSettings").Add<CameraSettings>(c => c.levelSettings = LevelLook());

		GameObject spawns = Obj("Spawns");
		SpawnManager spawner = spawns.Add<SpawnManager>(s => { s.groundLayers = 1; s.flockCreator = Hierarchy.GetComponentWithTag<FlockCreator>("Managers"); });
		SpawnGroup bay = Obj("Bay", null, spawns).Add<SpawnGroup>();
		bay.points.Add(Obj("Point", null, bay.gameObject).Posed(new Vector3(0f, 1f, 40f), 180f).transform);

		GameObject phases = Obj("Phases");
		phases.Add<KaijuWaveCounter>();
		IntroPhase intro = Phase<IntroPhase>(phases, "Intro");
		intro.eventsOnActivate = new TriggeredEvent[0];
		AttackPhase attack = Phase<AttackPhase>(phases, "Wave1");
		GameObject wave = attack.gameObject;
		attack.eventsOnStart.Add(wave.Add<TE_SendKaijuWaveStarted>());
		attack.eventsOnStart.Add(wave.Add<TE_AssignTargetBuildings>(t => t.buildingAssignmentManager = buildings));
		attack.eventsOnStart.Add(wave.Add<TE_SpawnPickups>());
		Mission1_ActivateSpecialMoves specials = Phase<Mission1_ActivateSpecialMoves>(phases, "SpecialMoves");
		specials.notificationKey_title = Missions.NotificationKey.notification_mission_objective;
		specials.notificationKey_body = Missions.NotificationKey.notification_mission_1_obj2;
		specials.notificationType = Notifications.NotificationType.Attention;
		attack.eventsOnStart.Add(wave.Add<TE_StartPhasesOnTimer>(t => { t.waitDuration = 16f; t.phasesToStart = new LevelPhase[] { specials }; }));
		Obj("HealthPickup", null, wave).Posed(new Vector3(30f, 1f, -50f)).Add<PickupSpawner>(s => s.pickupPrefab = Host.Asset(HealthPickup));
		attack.wavesToStart.Add(wave.Add<AttackWave>(w =>
		{
			w.combatantPrefab = Host.Asset(MissionKaiju);
			w.spawnManager = spawner;
			w.spawnGroup = bay;
			w.eventsOnComplete.Add(wave.Add<TE_SendKaijuWaveCompleted>());
			w.eventsOnComplete.Add(wave.Add<TE_CompleteLevelPhase>(c => c.phasesToComplete.Add(attack)));
		}));
		intro.unlocks.Add(attack);
		Helicopters(phases, attack);
		WaitForFinalCutscenePhase victory = Phase<WaitForFinalCutscenePhase>(phases, "Victory");
		victory.eventsOnActivate = new TriggeredEvent[]
		{
			victory.gameObject.Add<TE_AddTargetBuildingHealthScore>(t => { t.scoring = scoring; t.scorecounter = victory.gameObject.Add<AddScoreBasedOnTargetBuildingHealth>(); }),
			victory.gameObject.Add<TE_TEMP_ReloadVictory>(t =>
			{
				t.entrance = Portal("ExitPortal", null, 5f, "EndGameRoom").Posed(new Vector3(-16f, 6f, -26f), 297f).GetComponent<PortalEntrance>();
				t.groundMask = 1;
				t.minimapMarkerPrefab = Host.Asset(() => Marker(Obj("PortalMarker"), "marker_portal").gameObject);
				t.cutScene = Shot("ExitShot", new Vector3(-30f, 12f, -40f), 45f, 17f, 2f);
				t.titleKey = Missions.NotificationKey.notification_mission_mission_complete;
				t.bodyKey = Missions.NotificationKey.notification_mission_1_obj3_complete;
			})
		};
		attack.unlocks.Add(victory);
		phases.Add<MonitorGameOverPhase>(m =>
		{
			m.playerDeadPhase = Failed<PlayerDeadPhase>(phases, "PlayerDead", "mission_failed_player_died");
			m.buildingDestroyedPhase = Failed<BuildingDestroyedPhase>(phases, "BuildingDestroyed", "mission_failed_building_destroyed");
		});
		phases.Add<StartGameStateOnEvent>(s => s.state = intro);
		phases.Add<MissionStructure_Mission1>(m =>
		{
			m.introCutscene = Shot("IntroShot", new Vector3(30f, 25f, 60f), 210f, 20f, 1.5f);
			m.notificationType = Notifications.NotificationType.Attention;
			m.notification_1 = new MissionStructure_Mission1.Notification { titleKey = Missions.NotificationKey.notification_mission_1_briefing, bodyKey = Missions.NotificationKey.notification_mission_1_obj1 };
		});
	}

	static T Phase<T>(GameObject parent, string name) where T : LevelPhase
	{
		return Obj(name, null, parent).Add<T>(p =>
		{
			p.unlocks = new List<LevelPhase>();
			p.deactivates = new List<LevelPhase>();
			p.unlockOnFailure = new List<LevelPhase>();
			p.eventsOnStart = new List<TriggeredEvent>();
			p.eventsOnComplete = new List<TriggeredEvent>();
		});
	}

	// A mission-failed screen and the reason it gives.
	static T Failed<T>(GameObject phases, string name, string reason) where T : MissionFailedPhase
	{
		T p = Phase<T>(phases, name);
		p.bg = Tex("gameover_background");
		p.exclamationIcon = Tex("exclamation");
		p.clickSound = Sound("click");
		p.hoverSound = Sound("hover");
		p.failText = reason;
		return p;
	}

	// A cutscene of one shot from a fixed camera.
	static Cutscene Shot(string name, Vector3 at, float yaw, float pitch, float duration)
	{
		GameObject go = Obj(name).Posed(at, yaw, pitch);
		CameraFixedPosition view = go.Add<CameraFixedPosition>();
		return go.Add<Cutscene>(c => c.shots = new List<CameraShot> { new CameraShot { cameraScript = view, shotDuration = duration } });
	}

	static SimpleMinimapMarker Marker(GameObject go, string texture)
	{
		return go.Add<SimpleMinimapMarker>(m => m._texture = Tex(texture));
	}

	static SettingsScript.Setting LevelLook()
	{
		return new SettingsScript.Setting
		{
			renderSettings = new SettingsScript.Setting.RenderSetting(),
			bloomSettings = new SettingsScript.Setting.BloomSetting(),
			colorCorrectionSettings = new SettingsScript.Setting.ColorCorrectionSetting { ramp = Tex("color_ramp") }
		};
	}

	// The rank's label style and a blank icon for each rank, rank_icon_0 to rank_icon_4.
	static void Rank(PlayerRankGUI r)
	{
		r.rankIcons = System.Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, rank => Tex("rank_icon_" + rank));
		r.labelStyleName = "PauseSmallTitleStyle";
	}

	static void AV(AVButtons a)
	{
		a.icon_sound_on = Tex("icon_sound_on");
		a.icon_sound_off = Tex("icon_sound_off");
		a.pause_icon = Tex("pause_icon");
		a.fullscreen_icon = Tex("fullscreen_icon");
	}

	// The game HUD, tagged HUD: notifications, status with the score, special moves, rank, sound buttons and the
	// minimap over the level's map, faded by its alpha manager (on once the player has entered; 0 hides it).
	static void MissionHUD(Scoring scoring)
	{
		GameObject hud = Obj("HUD", "HUD");
		Notifications notes = hud.Add<Notifications>(n =>
		{
			n.titleStyleString = "KaijuTitleText";
			n.bodyStyleString = "KaijuText";
			n.popup_bg = Tex("notification_background");
			n.icon = Tex("notification_icon");
			n.genericAudio = Sound("notification");
			n.alertAudio = Sound("alert");
			n.attentionAudio = Sound("attention");
		});
		GameObject level = Obj("LevelMap");
		level.layer = 2;
		level.Add<BoxCollider>(b => b.size = new Vector3(400f, 1f, 400f));
		GameObject mini = Obj("MiniMap", "MiniMap", hud);
		MiniMap map = mini.Add<MiniMap>(m => { m.map = level.Add<LevelMap>(l => l.mapLayers = 1); m.blurShader = Shader.Find("Blur"); });
		GameHUDAlphaManager manager = hud.Add<GameHUDAlphaManager>(m =>
		{
			m.notifications = notes;
			m.playerStatusGUI = hud.Add<PlayerStatusGUI>(s => { s.scoring = scoring; s.labelStyleName = "PauseTextStyle"; s.scoreStyleName = "PauseSmallTitleStyle"; });
			m.specialMoveGUI = hud.Add<SpecialMoveGUI>(s => { s.labelStyleName = "PauseTextStyle"; s.hudMaterial = new Material(Shader.Find("SpecialMoveIcon")); s.rejectedSound = Sound("rejected"); });
			m.playerRankGUI = hud.Add<PlayerRankGUI>(Rank);
			m.avButtons = hud.Add<AVButtons>(AV);
			m.healthBarDrawer = Hierarchy.GetComponentWithTag<HealthBarDrawer>();
			m.miniMapGUI = mini.Add<MiniMapGUI>(g =>
			{
				g.map = map;
				g.mask = Tex("minimap_mask");
				g.stripes = Tex("minimap_stripes");
				g.playerIcon = Tex("minimap_player");
				g.arrow = Tex("minimap_arrow");
			});
		});
		hud.Add<ChangeHUDMode>(c => { c.hudManager = manager; c.to = Mode.On; });
		hud.Add<ToggleOnKey>(t => t.hudAlphaManager = manager);
	}

	// A target building: a living entity with its health, hull, navigation point, health bar, minimap marker while
	// attacked, and its collapse, which waits at each health step and breaks pieces off its front (debris, the
	// destruction mask painted where the ray from the damage point meets the front's mesh, the broken parts shown).
	static GameObject TargetBuilding(Vector3 at)
	{
		GameObject tower = Obj("Tower").Posed(at);
		tower.Add<BoxCollider>(b => { b.center = new Vector3(0f, 10f, 0f); b.size = new Vector3(12f, 20f, 12f); });
		DamageCollider hull = tower.Add<DamageCollider>();
		HealthStatus health = tower.Add<HealthStatus>(h => h.damageColliders = new[] { hull });
		tower.Add<LivingEntity>(e => { e._type = EntityType.Building; e.targetPoint = tower.transform; });
		tower.Add<NavigationPoint>();
		tower.Add<BuildingHealthBar>(b => { b.status = health; b.icon = Tex("building_icon"); });
		tower.Add<BeingAttackedMarker>(m => { m.collider = hull; m._texture = Tex("marker_attacked"); });
		AnimationClip collapse = Clip("collapse", 3f, WrapMode.ClampForever).On(0.1f, "WaitForDamage", "50").On(0.5f, "DoDamage")
			.On(1.5f, "WaitForDamage", "0").On(1.6f, "DoCollapseEffect").On(2f, "DoDamage").On(2.9f, "StopCollapseEffect");
		Animation anim = tower.Add<Animation>(a => { a.clip = collapse; a.clips.Add(collapse); });
		Material facade = new Material(Shader.Find("Building"));
		facade.SetTexture(DestructionMask.MASK_PROPERTY, null);
		Mesh front = new Mesh
		{
			vertices = new[] { new Vector3(-6f, 0f, -6f), new Vector3(-6f, 20f, -6f), new Vector3(6f, 20f, -6f), new Vector3(6f, 0f, -6f) },
			normals = new[] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward },
			uv = new Vector2[4],
			colors = new[] { new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 1f, 1f), new Color(0f, 0f, 1f, 0f) },
			triangles = new[] { 0, 1, 2, 0, 2, 3 }
		};
		tower.Add<DestructionMask>(d =>
		{
			d.impactBrush = Tex("impact_brush");
			d.caster = tower.Add<MeshTracker>();
			d.filter = tower.Add<MeshFilter>(f => f.sharedMesh = front);
			d.affectedRenderers = new Renderer[] { tower.Add<MeshRenderer>(r => r.material = facade) };
			d.damagedParts = new[] { Obj("BrokenParts", null, tower) };
		});
		tower.Add<ImpactDebrisSpawner>(d =>
		{
			d.radius = 4f;
			d.debrisAmount = 3;
			d.debrisPieces = new[] { Host.Asset(Debris) };
			d.impactEffect = Host.Asset(() => Obj("ImpactEffect"));
			d.settings = Shake(0.3f);
			d.camShake = tower.Add<AdditiveShakeCam>();
			d.maxShakeDist = 100f;
		});
		GameObject dust = Obj("CollapseDust", null, tower);
		dust.Add<ParticleSystem>();
		tower.Add<TargetBuildingDestruction>(t =>
		{
			t.healthStatus = health;
			t.animation = anim;
			t.layerMask = 1;
			t.damagePos = Obj("DamagePoint", null, tower).Posed(new Vector3(0f, 12f, -30f)).transform;
			t.collapseEffect = dust;
		});
		return tower;
	}

	static GameObject Debris()
	{
		GameObject go = Obj("Debris");
		go.Add<Rigidbody>();
		return go;
	}

	// A city building by the tower that caves in when the robot walks into it.
	static void Warehouse(Vector3 at)
	{
		GameObject shed = Obj("Warehouse").Posed(at);
		shed.layer = 2;
		shed.Add<BoxCollider>(b => { b.isTrigger = true; b.center = new Vector3(0f, 4f, 0f); b.size = new Vector3(10f, 8f, 10f); });
		shed.Add<BuildingCollapse>(c =>
		{
			c.debrisSpawnRadius = 5f;
			c.debrisAmount = 3;
			c.debrisPieces = new[] { Host.Asset(Debris) };
			c.impactEffect = Host.Asset(() => Obj("ImpactEffect"));
			c.settings = Shake(0.5f);
			c.camShake = shed.Add<AdditiveShakeCam>();
			c.maxShakeDist = 100f;
			c.effectPos = shed.transform;
			c.building = shed.transform;
			c.height = 8f;
			c.rubble = Host.Asset(() => Obj("Rubble"));
			c.interactionTags.Add("Player");
		});
	}

	// Groups of helicopters flying the level's path one after another (each gone at its end, the next sent also when
	// a chopper falls), and the escort, called in during the wave when something first walks onto the pier: two
	// choppers, each with a piece of a robot on its cables, flying a curve from the pier over the bay; losing both
	// fails the mission.
	static void Helicopters(GameObject phases, AttackPhase wave)
	{
		GameObject paths = Obj("FlyingPositions", "FlyingPositions");
		FlyingPositions.FlyingPath path = new FlyingPositions.FlyingPath();
		foreach (float x in new[] { -50f, 50f, 150f })
			path.nodes.Add(Obj("Node", null, paths).Posed(new Vector3(x, 40f, 100f)).Add<FlyingPosition>());
		paths.Add<FlyingPositions>(f => f.paths.Add(path));
		Obj("HelicopterSpawner").Posed(new Vector3(-150f, 40f, 100f), 90f).Add<HelicopterSpawner>(h =>
		{
			h.helicopterWaves = 3;
			h.helicopterGroup = Host.Asset(() =>
			{
				GameObject group = Obj("Helicopters");
				group.Add<HelicopterGroup>(g => { g.rootTransform = group.transform; g.minimumRange = 20f; });
				Marker(Obj("Helicopter", null, group), "marker_helicopter");
				return group;
			});
		});
		CurveObject route = Obj("ChopperRoute").Add<CurveObject>(c => c.curve = new Bezier(new Vector3(-55f, 5f, 65f), new Vector3(-20f, 5f, 85f), new Vector3(40f, 5f, 70f), new Vector3(80f, 5f, 90f)));
		GameObject chopper = Host.Asset(Chopper);
		ChoppersAndKaiju escort = Phase<ChoppersAndKaiju>(phases, "Choppers");
		escort.objectiveAmount = 1;
		foreach (float time in new[] { 0f, 3f })
			escort.choppersToSpawn.Add(new ChoppersAndKaiju.ChopperSpawnData { chopperPrefab = chopper, trajectory = route, activationTime = time });
		escort.unlockOnFailure.Add(Failed<ChoppersDestroyedPhase>(phases, "ChoppersDestroyed", "mission_failed_choppers_destroyed"));
		GameObject pier = Obj("Pier").Posed(new Vector3(-50f, 0f, 60f));
		pier.layer = 2;
		pier.Add<BoxCollider>(b => { b.isTrigger = true; b.center = Vector3.up * 5f; b.size = new Vector3(20f, 10f, 20f); });
		wave.waveEventsToStart.Add(pier.Add<TriggerEnterEvent>(t => t.eventsToTrigger = new TriggeredEvent[] { pier.Add<TriggerLevelPhase>(l => l.phasesToStart.Add(escort)) }));
	}

	// A chopper: a living target with its hull, health and navigation point, following its curve, its body (where it
	// explodes, spinning from then on) and smoke, the cables its payload hangs on, its hit and crash clips.
	public static GameObject Chopper()
	{
		GameObject go = Obj("Chopper");
		go.Add<BoxCollider>(b => b.size = new Vector3(4f, 3f, 8f));
		DamageCollider hull = go.Add<DamageCollider>();
		go.Add<HealthStatus>(h => h.damageColliders = new[] { hull });
		go.Add<LivingEntity>(e => { e._type = EntityType.Building; e.targetPoint = go.transform; });
		go.Add<NavigationPoint>();
		go.Add<FollowSpline>(f => { f.circle = false; f.speed = 2f; });
		Marker(go, "marker_helicopter");
		Animation anim = go.Add<Animation>(a => a.clips = new List<AnimationClip> { Clip("hit", 0.3f), Clip("crash", 2f, WrapMode.ClampForever).On(0.5f, "Explode") });
		GameObject body = Obj("Body", null, go);
		body.Add<Rotate>();
		GameObject cables = Obj("Cables", null, go).Posed(Vector3.down * 4f);
		go.Add<ChopperLogic>(c =>
		{
			c.coll = hull;
			c.cables = cables.Add<HeliCables>();
			c.spawnLocation = cables.transform;
			c.explosionPos = body.transform;
			c.explosionFX = Host.Asset(() => Obj("Explosion"));
			c.animator = anim;
			c.hitAnim = "hit";
			c.crashAnim = "crash";
			c.smokeTrails = new[] { body.Add<ParticleSystem>() };
		});
		return go;
	}

	// The wave's kaiju: the fight's, also after the buildings (its assigned one first, unless it holds a grudge
	// against who hit it), with its spawn event and minimap marker.
	static GameObject MissionKaiju()
	{
		GameObject kaiju = Kaiju();
		CombatTargeting targeting = kaiju.GetComponent<CombatTargeting>();
		targeting.opponentTypes = new[] { EntityType.Player, EntityType.Building };
		targeting.scoringModifiers = new TargetScoringModifier[]
		{
			kaiju.Add<TSM_UltimateTarget>(u => u.bonusPoints = 25f), kaiju.Add<TSM_Grudge>(g => g.health = kaiju.GetComponent<HealthStatus>())
		};
		kaiju.Add<SendSpawnEvent>();
		Marker(kaiju, "marker_kaiju");
		return kaiju;
	}

	static GameObject HealthPickup()
	{
		GameObject go = Obj("HealthPickup");
		go.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 4f; });
		go.Add<Pickup_Health>(p => { p.entityType = EntityType.Player; p.pickupSound = Sound("pickup"); });
		return go;
	}

	// The room the exit portal opens onto: where the player lands, and the exit back to the simulator room.
	static void EndGameRoom()
	{
		GameObject room = Obj("EndGameRoom", "SceneContainer");
		Landing(room, 100f);
		GameObject door = Obj("Exit", null, room).Posed(new Vector3(0f, 0f, 20f));
		AudioPlayer hum = door.Add<AudioPlayer>();
		door.Add<ExitController>(e =>
		{
			e.missionTitleText = Text3D("Title", door, Vector3.up * 6f);
			e.humPlayer = hum;
			e.humSound = Sound("exit_hum", 4f);
			e.crossSound = Sound("exit_cross");
			e.exitTarget = ExitController.ExitTarget.mysticalspace;
		});
		room.Posed(Vector3.right * 3000f);
	}

	// The simulator's HUD, tagged SimulatorHUD: on from its start until the player enters a mission.
	static void SimulatorHUD()
	{
		GameObject hud = Obj("SimulatorHUD", "SimulatorHUD");
		TextAsset text = Text("src/data/simulator.txt");
		Shader shader = Shader.Find("HUD");
		Material wave = new Material(shader);
		SimulatorHUDAlphaManager manager = hud.Add<SimulatorHUDAlphaManager>(m =>
		{
			m.codeWindow = hud.Add<CodeWindow>(c => c.textAssets = new[] { text });
			m.globe = hud.Add<GlobeGUI>(g => { g.textAsset = text; g.globe = new Mesh { bounds = new Bounds(Vector3.zero, Vector3.one) }; g.mat = new Material(shader); });
			m.playerRankGUI = hud.Add<PlayerRankGUI>(Rank);
			m.avButtons = hud.Add<AVButtons>(AV);
			m.scan = hud.Add<AlgorithmicScanGUI>(s => { s.scanWaveBackground = Tex("scan_background"); s.sineTex = Tex("sine"); s.waveTex = Tex("wave"); s.shader = shader; });
			m.audiCortex = hud.Add<AudiCortexGUI>(a => { a.sine1Tex = a.sine2Tex = a.sine3Tex = Tex("sine"); a.shader = shader; });
			m.jeagerGUI = hud.Add<JeagerGUI>(j => { j.loadingIcon = Tex("loading_icon"); j.jaegerCameras = new Camera[0]; });
			m.crosshair = hud.Add<Crosshair>(c => c.blurShader = Shader.Find("Blur"));
			m.brainGUI = hud.Add<BrainGUI>(b => { b.brainTexture = Tex("brain"); b.brainShader = shader; b.waveMat = wave; });
			m.pilotGUI = hud.Add<PilotGUI>(p =>
			{
				p.pilots = new Renderer[0];
				p.cameras = new Camera[0];
				p.waveMat = wave;
				p.heartWaveTex = Tex("heart_wave");
				p.heartWaveBackground = Tex("heart_background");
				p.heartShader = shader;
			});
			m.smSimGUI = hud.Add<SpecialMoveSimGUI>();
			m.visorGUI = hud.Add<VisorGUI>(v => v.visor = Tex("visor"));
		});
		hud.Add<ChangeHUDMode>(c => { c.hudManager = manager; c.to = Mode.On; c.trigger = ChangeHUDMode.Trigger.Start; c.releaseTrigger = ChangeHUDMode.Trigger.PlayerEntered; });
	}
}
