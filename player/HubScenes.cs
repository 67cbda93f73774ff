using System.Collections.Generic;
using UnityEngine;
using static Build;
using Part = RobotPartHandle.PartType;
using Weapon = Missions.WeaponType;

// The hub (the hangar with the robot on display) and the simulator room with the missions' doors and portals.
public static partial class GameScenes
{
	static void FillHub()
	{
		Host.AddScene("Shatterdome", Shatterdome);
		Host.AddScene("MysticalSpace", MysticalSpace);
		Host.AddScene("_AdditiveSimulatorHUD", SimulatorHUD);
		Host.AddScene("_AdditiveGameComponents", GameComponents);
		Host.AddScene("Mission1", Mission1);
		Host.bundles["scene_Mission1"] = () => null;
		Host.AddScene("EndGameRoom", EndGameRoom);
		Host.bundles["scene_EndGameRoom"] = () => null;
		Bundles();
	}

	static GameObject Posed(this GameObject go, Vector3 position, float yaw = 0f, float pitch = 0f)
	{
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.Euler(pitch, yaw, 0f);
		return go;
	}

	static WeaponManager.WeaponOption Arm(Weapon type, RobotComposer.SetType set, Part part, bool swap)
	{
		return new WeaponManager.WeaponOption { image = Tex("weapon_" + type), type = type, setType = set, partType = part, specialMoveName = type.ToString().ToLower(), hasModelSwap = swap };
	}

	// What the menus share with the hub and the missions: the bundle loaders (the player's robot loads from the
	// menu on) on the object tagged BundleLoader, the session, the pause screen, the level reloader, the voice-overs
	// and the developer keys.
	static void MenuHubComponents()
	{
		GameObject go = Obj("BundleLoader", "BundleLoader");
		BundleLoader loader = go.Add<BundleLoader>();
		go.Add<GameJaegerLoader>(g =>
		{
			g.loader = loader;
			g.json = Text("src/data/default_design.json");
			g.floorLayer = 1;
		});
		go.Add<WeaponManager>(w => w.options = new List<WeaponManager.WeaponOption>
		{
			Arm(Weapon.HeadWrecker, RobotComposer.SetType.striker, Part.head, false),
			Arm(Weapon.ChestLauncher, RobotComposer.SetType.chestLauncher_game, Part.chest, true),
			Arm(Weapon.PulseGauntlet, RobotComposer.SetType.striker, Part.lowerArmRight, false),
			Arm(Weapon.OrbitalGuillotine, RobotComposer.SetType.sword_game, Part.lowerArmRight, true),
			Arm(Weapon.Incinerator, RobotComposer.SetType.incinerator_game, Part.lowerArmLeft, true),
			Arm(Weapon.StrobeCannon, RobotComposer.SetType.blaster_game, Part.upperArmRight, true)
		});
		go.Add<KaijuLoader>(k => k.kaiju = new List<KaijuLoader.KaijuDescriptor>());
		Obj("SessionManager").Add<SessionManagerGame>(s => s.editorDesignsJson = Text("src/data/designer_designs.json"));
		Obj("PauseScreen", "PauseScreen").Add<PauseScreen>(p =>
		{
			p.bg = Tex("pause_background");
			p.buttonW = Tex("key_w");
			p.buttonS = Tex("key_s");
			p.buttonA = Tex("key_a");
			p.buttonD = Tex("key_d");
			p.button1 = Tex("key_1");
			p.button2 = Tex("key_2");
			p.button3 = Tex("key_3");
			p.mouse = Tex("mouse");
			p.plus = Tex("plus");
			p.exclamationIcon = Tex("exclamation");
			p.titleStyle = Style("PauseTitleStyle");
			p.smallTitleStyle = Style("PauseSmallTitleStyle");
			p.buttonStyle = p.linkButtonStyle = Style("PauseMenuButtonStyle");
			p.textStyle = Style("PauseTextStyle");
			p.linkBandStyle = Style("LinksWindowStyle");
			p.popupBackground = Style("DialogPopupStyle");
			p.popupText = Style("DialogTextStyle");
			p.clickSound = Sound("click");
			p.hoverSound = Sound("hover");
		});
		Obj("LevelReloader", "LevelReloader").Add<LevelReloader>();
		GameObject voice = Obj("VoiceOverEvents");
		voice.Add<VoiceOverEvents>(v =>
		{
			v.player = voice.Add<AudioPlayer>();
			v.voiceOverEntries = new List<VoiceOverEntry>();
			foreach (VoiceOverType type in System.Enum.GetValues(typeof(VoiceOverType)))
				v.voiceOverEntries.Add(new VoiceOverEntry { voiceOverType = type, audioAsset = Sound("vo_" + type.ToString().ToLower(), 5.5f) });
		});
		DevTools();
	}

	static TextMesh Text3D(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Obj(name, null, parent).Posed(position);
		go.Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Text")));
		return go.Add<LocalizedTextMesh>().GetComponent<TextMesh>();
	}

	// The hangar is built around the point 9999 below the origin, where GameJaegerLoader puts the robot.
	static void Shatterdome()
	{
		GameObject hub = Obj("Shatterdome");
		hub.Add<ShatterdomeInitialization>();
		BoxCollider robot = Obj("JaegerPlatform", null, hub).Add<BoxCollider>(b => { b.center = new Vector3(0f, 2.5f, 0f); b.size = new Vector3(4f, 5f, 4f); });
		GameObject door = Obj("Door", null, hub).Posed(new Vector3(9f, 0f, -4f));
		door.Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Outlined")));
		BoxCollider doorCollider = door.Add<BoxCollider>(b => { b.center = new Vector3(0f, 2.5f, 0f); b.size = new Vector3(4f, 5f, 1f); });
		Transform mainView = Obj("MainView", null, hub).Posed(new Vector3(0f, 3f, 10f), 180f).transform;
		GameObject cam = Obj("HangarCamera", null, hub).Posed(new Vector3(0f, 10f, 30f), 180f, 13f);
		Camera camera = cam.Add<Camera>();
		cam.Add<CameraControl>();
		ShatterdomeCameraBehaviour look = cam.Add<ShatterdomeCameraBehaviour>(s => s.baseTransform = mainView);
		CameraPanFromAnywhere startPan = cam.Add<CameraPanFromAnywhere>(p =>
		{
			p.origin = Obj("StartView", null, hub).Posed(cam.transform.localPosition, 180f, 13f).transform;
			p.destination = mainView;
		});
		CameraPanFromAnywhere toDoor = cam.Add<CameraPanFromAnywhere>(p =>
		{
			p.origin = cam.transform;
			p.destination = Obj("DoorView", null, hub).Posed(new Vector3(6f, 3f, 4f), 160f).transform;
			p.duration = 1.5f;
		});
		Obj("ShatterdomeInterface").Add<ShatterdomeInterface>(i =>
		{
			i.buttonKeys = new System.Collections.Generic.List<string> { "ROBOT_SELECTION_JAEGER_1", "ROBOT_SELECTION_JAEGER_2", "ROBOT_SELECTION_JAEGER_3" };
			i.popupBackground = i.popupButton = i.popupText = i.titleText = i.designerButton = i.jaegerButtonStyle = i.loadingInfoStyle = Style("DialogPopupStyle");
			i.cheatWindow = i.cheatTitle = i.cheatTextBox = i.cheatLink = Style("CodeText");
			i.hammerIcon = Tex("hammer_icon");
			i.exclamationIcon = Tex("exclamation");
			i.facebookIcon = Tex("facebook_icon");
			i.selectTexture = Tex("outline_select");
			i.clearTexture = Tex("outline_clear");
			i.tickIcon = Tex("tick_icon");
			i.loadIcon = Tex("loading_icon");
			i.shatterdome = hub;
			i.robotCollider = robot;
			i.doorCollider = doorCollider;
			i.camera = camera;
			i.jaegerText = Text3D("JaegerText", hub, new Vector3(0f, 6f, 0f)).renderer;
			i.doorText = Text3D("DoorText", hub, new Vector3(9f, 6f, -4f)).renderer;
			i.car = Obj("Car", null, hub).Posed(new Vector3(-12f, 0f, -8f)).transform;
			i.targetTransform = Obj("CarStop", null, hub).Posed(new Vector3(12f, 0f, -8f)).transform;
			i.hoverSound = Sound("hover");
			i.clickSound = Sound("click");
			i.carAudio = Sound("car", 3f);
			i.ambient = Sound("hangar_ambient", 60f);
			i.ambientPlayer = Obj("Ambient", null, hub).Add<AudioPlayer>();
			i.cameraControlObject = cam;
			i.mainCameraScript = look;
			i.startPan = startPan;
			i.panToDoor = toDoor;
		});
		hub.Posed(Vector3.down * 9999f);
	}

	// The simulator room, away from the missions' ground: the walker the first-person camera follows (its walk clip
	// moves the pelvis, the root motion moves the controller), a door and portal for each mission, and the floor.
	static void MysticalSpace()
	{
		GameObject room = Obj("MysticalSpace");
		room.Add<EnableEditorPlay>(e => e.showLoadingScreen = false);
		room.Add<MysticalSpaceCameraSettings>(s => s.levelSettings = LevelLook());
		Obj("Floor", null, room).Posed(Vector3.down * 0.5f).Add<BoxCollider>(b => b.size = new Vector3(200f, 1f, 200f));

		GameObject body = Walker("FirstPersonController", null, room).Posed(Vector3.up);
		Obj("Footsteps", null, body).Add<AudioPlayer>();

		Obj("Startup", null, room).Add<SimulatorRoomStartup>(s =>
		{
			s.firstPersonController = body.GetComponent<CharacterController>();
			s.footstepShakerPrefab = Host.Asset(() =>
			{
				GameObject go = Obj("FootstepShaker");
				AdditiveShakeCam shake = go.Add<AdditiveShakeCam>();
				go.Add<FootStepShaker>(f =>
				{
					f.shakeCam = shake;
					f.settings = new ShakeSettings { xAxisSettings = new ShakeAxisSettings(), yAxisSettings = new ShakeAxisSettings(), angleSettings = new ShakeAngleSettings() };
				});
				return go;
			});
		});

		foreach (Missions.MissionType type in System.Enum.GetValues(typeof(Missions.MissionType)))
			Door(room, type);
		WeaponPanel(room);
		room.Posed(Vector3.right * -1000f);
	}

	// A mission's door (locked with its cross, or open) and the portal behind it that loads the mission's scene bundle:
	// mission 1's straight ahead of the walker, the others fanned out at 30 and 60 degrees to its sides and farther
	// off, so that the walk into mission 1's portal crosses no other door's plane.
	static void Door(GameObject room, Missions.MissionType type)
	{
		int n = (int)type;
		float yaw = (n % 2 == 1 ? 30f : -30f) * ((n + 1) / 2), distance = n == 0 ? 8f : 24f;
		Quaternion turn = Quaternion.Euler(0f, yaw, 0f);
		PortalEntrance entrance = Portal("Portal" + (n + 1), room, 2.5f, type.ToString()).Posed(turn * new Vector3(0f, 1.8f, distance + 6f), yaw).GetComponent<PortalEntrance>();
		entrance.type = type;
		GameObject door = Obj("Door" + (n + 1), null, room);
		door.Add<BoxCollider>(b => { b.center = new Vector3(0f, 2.5f, 0f); b.size = new Vector3(6f, 5f, 0.5f); });
		door.Add<HideGUI>();
		AudioPlayer hum = door.Add<AudioPlayer>();
		door.Add<DoorController>(d =>
		{
			d.entrance = entrance;
			d.type = type;
			d.missionCategoryText = Text3D("Category", door, new Vector3(0f, 6f, 0f));
			d.missionSubTitleText = Text3D("Subtitle", door, new Vector3(0f, 5.5f, 0f));
			d.missionTitleText = Text3D("Title", door, new Vector3(0f, 7f, 0f));
			d.numberDigits = new TextMesh[0];
			d.cross = Obj("Cross", null, door).Posed(Vector3.up * 2.5f).Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Unlit/Transparent")) { mainTexture = Tex("cross") });
			d.humPlayer = hum;
			d.humSound = Sound("portal_hum", 4f);
			d.crossSound = Sound("portal_cross");
		});
		door.Posed(turn * new Vector3(0f, 0f, distance), yaw);
	}

	// The power-move panel over mission 1's door: title, subtitle, help and a name for each weapon slot, and the slots'
	// buttons (their weapon's picture, a frame, the weapon's name) stacked on their own layer, each aimed at with the
	// view's centre by looking up or down; a click gives the slot the next weapon.
	static void WeaponPanel(GameObject room)
	{
		GameObject panel = Obj("WeaponSelection", null, room).Posed(new Vector3(0f, 9.5f, 7.5f), 180f);
		Shader font = Shader.Find("Text");
		List<LocalizedTextMesh> names = new List<LocalizedTextMesh>();
		foreach (WeaponManager.WeaponSlot slot in System.Enum.GetValues(typeof(WeaponManager.WeaponSlot)))
		{
			float y = 1.3f - 1.3f * (int)slot;
			names.Add(Text3D("SlotName", panel, new Vector3(1.5f, y, 0f)).GetComponent<LocalizedTextMesh>());
			GameObject button = Obj("Slot", null, panel).Posed(new Vector3(0f, y, 0f));
			button.layer = 9;
			button.Add<BoxCollider>(b => b.size = new Vector3(1.2f, 1.2f, 0.1f));
			button.Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Button")));
			button.Add<SlotNumber>(n => n.slot = slot);
			button.Add<ButtonHighlight>(h =>
			{
				h.normalTexture = Tex("slot_normal");
				h.hoverTexture = Tex("slot_hover");
				h.selectedTexture = Tex("slot_selected");
				h.borderRenderer = Obj("Frame", null, button).Posed(Vector3.zero).Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Button")));
				h.darkenWhenNormal = new List<Renderer>();
				h.hoverSound = Sound("hover");
				h.clickSound = Sound("click");
			});
			GameObject label = Obj("WeaponName", null, button).Posed(Vector3.down * 0.8f);
			label.Add<MeshRenderer>(r => r.material = new Material(font));
			label.Add<Wrapped3DText>(w => w.style = "GlobeText");
		}
		panel.Add<WeaponSelection>(w =>
		{
			w.titleText = Text3D("Title", panel, Vector3.up * 2.9f).GetComponent<LocalizedTextMesh>();
			w.subtitleText = Text3D("Subtitle", panel, Vector3.up * 2.4f).GetComponent<LocalizedTextMesh>();
			w.helpText = Text3D("Help", panel, Vector3.down * 2.4f).GetComponent<LocalizedTextMesh>();
			w.slotNames = names;
			w.fontShader = font;
			w.subtitleTextColor = Color.white;
			w.shootLayer = 1 << 9;
			w.clickSound = Sound("click");
			w.lineTexture = Tex("line");
		});
	}

	// A walker the first-person camera follows (its walk clip moves the pelvis, the root motion moves the controller).
	static GameObject Walker(string name, string tag, GameObject parent)
	{
		GameObject body = Obj(name, tag, parent);
		CharacterController controller = body.Add<CharacterController>();
		Obj("FirstPersonTarget", "FirstPersonTarget", body).Posed(Vector3.up * 0.8f);
		Transform pelvis = Obj("Pelvis", null, body).transform;
		Animation anim = body.Add<Animation>(a => a.clips.Add(Clip("walk", 1f, WrapMode.Loop, Vector3.forward * 6f)));
		MovementInput move = body.Add<MovementInput>();
		body.Add<MovementController>(m => m.movementInput = move);
		A_Movement movement = body.Add<A_Movement>(m =>
		{
			m.animator = anim;
			m.movementAnimations = new[]
			{
				new A_Movement.AnimationAngle { animation = "stand", angle = -181f }, new A_Movement.AnimationAngle { animation = "walk", angle = 0f },
				new A_Movement.AnimationAngle { animation = "stand", angle = 181f }
			};
		});
		A_Focus focus = body.Add<A_Focus>(f => f.rootTransform = body.transform);
		FocusInput looking = body.Add<FocusInput>();
		body.Add<AI_Brain>();
		body.Add<AI_BehaviourGroup>();
		body.Add<BM_Move>(b => { b.movementInput = move; b.focusInput = looking; b.movementAction = movement; b.focusAction = focus; });
		RMCComputer rmc = body.Add<RMCComputer>(r => { r.pelvis = pelvis; r.isManagedExternally = true; });
		body.Add<CharacterControllerRMC>(c => { c.rootMotion = rmc; c.characterController = controller; });
		return body;
	}

	// A portal that loads the named scene's bundle; from the simulator room (its parent) it enters the mission,
	// without one it leads out of it.
	static GameObject Portal(string name, GameObject room, float radius, string scene)
	{
		GameObject portal = Obj(name, null, room);
		portal.Add<SphereCollider>(c => c.radius = radius);
		GameObject surface = Obj("PortalMesh", null, portal);
		surface.Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Portal")));
		MeshFilter mesh = surface.Add<MeshFilter>(f => f.sharedMesh = new Mesh { vertices = new[] { new Vector3(-2f, -2f, 0f), new Vector3(2f, -2f, 0f), new Vector3(2f, 2f, 0f), new Vector3(-2f, 2f, 0f) } });
		portal.Add<PortalEntrance>(p =>
		{
			p.mysticalSpace = room;
			p.portalGeometry = mesh;
			p.sceneName = scene;
			p.type = Missions.MissionType.Mission1;
			p.arrowRenderers = new List<Renderer>();
			p.portalDoneLoading = Sound("portal_done");
			p.portalPassed = Sound("portal_passed");
			// Over the portal while the mission loads: the loading text, the mission's category and the percentage.
			GameObject text = Obj("Text", null, portal).Posed(Vector3.up * 3f);
			p.textTransform = text.transform;
			p.loadingText = Text3D("Loading", text, Vector3.up);
			p.categoryText = Text3D("Category", text, Vector3.up * 0.5f);
			GameObject percentage = Obj("Percentage", null, text);
			percentage.Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Text")));
			p.percentage = percentage.Add<TextMesh>();
		});
		return portal;
	}

	// The camera the missions and the simulator room share: its control with the first-person, third-person and
	// fixed-position scripts, the scripts that place it when the player enters and leaves a mission, the image
	// effects the level settings set, the minimap's centre; the letterbox and the cutscene manager.
	static void GameComponents()
	{
		GameObject control = Obj("CameraControl", "CameraControl");
		GameObject cam = Obj("Main Camera", "MainCamera", control);
		Camera camera = cam.Add<Camera>();
		cam.Add<GlitchEffect>();
		cam.Add<PostRefract>();
		cam.Add<Bloom>();
		cam.Add<ColorCorrectionEffect>();
		cam.Add<Camera3rdPersonRestricted>();
		cam.Add<MiniMapCenter>();
		cam.Add<CameraObstructionFader>();
		control.Add<CameraControl>(c => c.mainCamera = camera);
		control.Add<FirstPersonCameraControl>();
		control.Add<CameraFixedPosition>();
		control.Add<ManageCameraScripts>(m => m.groundMask = 1);
		control.Add<ManageCameraScriptsOnExit>(m => m.groundMask = 1);
		Obj("Letterbox", "Letterbox").Add<Letterbox>();
		Obj("CutsceneManager", "CutsceneManager").Add<CutsceneManager>();
	}

	// Where the player lands in a scene that a bundle hands over (tagged SceneContainer): the portal exit with its
	// camera under the spawn position, and the ground.
	static void Landing(GameObject content, float size)
	{
		GameObject spawn = Obj("SpawnPosition", null, content);
		spawn.Add<SpawnPosition>();
		GameObject exit = Obj("PortalExit", "PortalExit", spawn);
		exit.Add<PortalExit>();
		Obj("ExitCamera", null, exit).Posed(Vector3.up).Add<Camera>();
		spawn.Posed(Vector3.up);
		Obj("Ground", null, content).Posed(Vector3.down * 0.5f).Add<BoxCollider>(b => b.size = new Vector3(size, 1f, size));
	}

	// The way in from the simulator room's portal (or the editor's direct start) in a mission scene.
	static void MissionEntry()
	{
		GameObject content = Obj("Mission1", "SceneContainer");
		EditorPlay(content, Missions.MissionType.Mission1);
		Landing(content, 400f);
	}
}
