/*
 * Builds the robot designer's scene entirely in code and registers it with the host. Fill
 * registers Designer as the builder of the "Designer" scene and then, through GameScenes.Bundles,
 * the asset bundles and the fight test scene. Designer first fills the static sounds and styles,
 * then builds the 2D layout, the bundle loader and libraries, the robot, the cameras and the
 * customizer's shared components, and finally each tab's screen. Each component is wired to ones
 * built before it, and two-way links are closed afterwards. The small helpers give every element
 * its id and the shared textures, styles and sounds, so they depend on those static fields being
 * set first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

// The robot designer's scenes: the screen graph and its screens, the robot being designed, the cameras the screens
// switch, the save slots and the posters.
public static class DesignerScenes
{
	/// <summary>
	/// Designer assigns these at its start. Build.Add runs each setter at once, so every helper
	/// reads them at the moment it is called; a helper called before those assignments would store
	/// null.
	/// </summary>
	static AudioAsset hover, click;
	static GUIStyleAsset text, idle, active;

	/// <summary>
	/// Registers only builders and bundle entries, under the names the host loads them by; the
	/// designer objects themselves are made when Designer runs.
	/// </summary>
	public static void Fill()
	{
		Host.AddScene("Designer", Designer);
		GameScenes.Bundles();
	}

	/// <summary>
	/// The component is added first, then its elementId is set, then the caller's setter runs, so a
	/// setter already sees the id. Passing no setter is allowed because of the null-conditional
	/// call.
	/// </summary>
	static T El<T>(GameObject go, string id, Action<T> set = null) where T : OnGUIElement
	{
		return go.Add<T>(e =>
		{
			e.elementId = id;
			set?.Invoke(e);
		});
	}

	/// <summary>
	/// Gives a label its id, its text and the shared text style.
	/// </summary>
	static OnGUILabel Label(GameObject go, string id, string label)
	{
		return El<OnGUILabel>(go, id, l =>
		{
			l.labelText = label;
			l.labelStyle = text;
		});
	}

	/// <summary>
	/// Texture names come from the lower-cased id, so "TOOLS_FRAME" asks for "tools_frame" and
	/// "tools_frame_off". Tex caches by name, so any two elements with the same id share the same
	/// textures.
	/// </summary>
	static T Image<T>(GameObject go, string id, bool button = false) where T : OnGUITexture
	{
		return El<T>(go, id, t =>
		{
			t.normalImage = Tex(id.ToLower());
			t.inactiveImage = Tex(id.ToLower() + "_off");
			t.isButton = button;
		});
	}

	/// <summary>
	/// Icons are requested at 24 pixels: "SAVE_SLOT_1" gives "save_slot_1" and "save_slot_1_hover".
	/// Tex uses the size only when it first creates a name, so a later request for the same name at
	/// another size gets the cached texture. The caller's setter runs last and can override any
	/// default set here.
	/// </summary>
	static T Button<T>(GameObject go, string id, string label, Action<T> set = null) where T : OnGUIIconTextButton
	{
		return El<T>(go, id, b =>
		{
			b.label = label;
			b.normalIcon = Tex(id.ToLower(), 24);
			b.hoverIcon = Tex(id.ToLower() + "_hover", 24);
			b.buttonIdleStyle = idle;
			b.buttonActiveStyle = active;
			b.clickSound = click;
			set?.Invoke(b);
		});
	}

	/// <summary>
	/// Shorthand for a plain button that needs no extra settings.
	/// </summary>
	static OnGUIIconTextButton Button(GameObject go, string id, string label)
	{
		return Button<OnGUIIconTextButton>(go, id, label);
	}

	/// <summary>
	/// The clone and area element ids are the grid's id plus a suffix: "CONSTRUCT_ITEMSGRID" yields
	/// "CONSTRUCT_ITEMSGRID_CLONE" and "CONSTRUCT_ITEMSGRID_AREA". Every grid shares the three cell
	/// backgrounds and the hover and click sounds.
	/// </summary>
	static T Grid<T>(GameObject go, string id, Action<T> set = null) where T : OnGUIGrid
	{
		return El<T>(go, id, g =>
		{
			g.cloneElementId = id + "_CLONE";
			g.gridAreaElementId = id + "_AREA";
			g.labelsStyle = text;
			g.showLabels = false;
			g.hoverSound = hover;
			g.clickSound = click;
			g.normalCellBackground = Tex("cell");
			g.hoverCellBackground = Tex("cell_hover");
			g.activeCellBackground = Tex("cell_active");
			set?.Invoke(g);
		});
	}

	/// <summary>
	/// Every tips element gets the same id, "TIPS", and a list holding a single tip.
	/// </summary>
	static OnGUITips Tips(GameObject go, string tip)
	{
		return El<OnGUITips>(go, "TIPS", t =>
		{
			t.labelStyle = text;
			t.tutorialTips = new List<string> { tip };
			t.fullScreenCenterRelPos = new Vector2(0.58f, 0.88f);
		});
	}

	/// <summary>
	/// Unlike the other helpers, this goes straight to Add instead of El, so no elementId is set;
	/// the id becomes backgroundElement and, lower-cased, the name of a 32-pixel icon. The setter
	/// is called without a null check, so a caller must always pass one.
	/// </summary>
	static T Share<T>(GameObject go, string id, string label, Action<T> set) where T : PostButton
	{
		return go.Add<T>(b =>
		{
			b.backgroundElement = id;
			b.background = Tex("share_button");
			b.backgroundHover = Tex("share_button_hover");
			b.icon = Tex(id.ToLower(), 32);
			b.text = label;
			b.textStyle = text;
			b.hoverSound = hover;
			b.clickSound = click;
			set(b);
		});
	}

	/// <summary>
	/// The order of steps matters: the sounds and styles come first because every helper below
	/// reads them. After that, each object is built before the components that take a reference to
	/// it.
	/// </summary>
	static void Designer()
	{
		hover = Sound("hover", 0.1f);
		click = Sound("click", 0.1f);
		text = Style("DesignerText");
		idle = Style("DesignerButton");
		active = Style("DesignerButtonActive");
		// Master2D is the parent under which Layout creates one Element2D object for each line of
		// player/designer-layout.txt.
		GameObject master = Obj("Master2D", "Master2D");
		master.Add<Master2D>();
		Layout("designer-layout.txt", master);
		GameObject init = Obj("LevelInitialization");
		// Localization is created before LevelInitialization so that the latter's setter can list
		// it as its one initializer.
		Localization localization = init.Add<Localization>(l => l.sheetIdentifiers = new[] { "Game", "Images", "Countries" });
		init.Add<LevelInitialization>(l => l.initializers = new List<Initializer> { localization });
		// Text resolves the path from the root Build found, the first folder upward from the
		// program's directory that holds src/Assembly-CSharp.csproj.
		Obj("SessionManager").Add<SessionManager>(s => s.editorDesignsJson = Text("src/data/designer_designs.json"));
		Obj("JSConsole").Add<JSConsole>();
		Obj("GA_Tracking").Add<GA_CustomTracking>();

		// This one BundleLoader is shared by the part library, the decal library, the robot's
		// loader and, later, the parts grid.
		GameObject bundles = Obj("Bundles", "BundleLoader");
		BundleLoader loader = bundles.Add<BundleLoader>();
		PartInfoLibrary parts = bundles.Add<PartInfoLibrary>(p => p.loader = loader);
		DecalsLibrary decals = bundles.Add<DecalsLibrary>(d => d.loader = loader);
		GameObject robotObj = Obj("RobotInterface", "RobotInterface");
		// The setter runs right after the interface is added, so the RobotLoader joins the same
		// object in that step and receives the shared bundle loader.
		CustomizerRobotInterface robot = robotObj.Add<CustomizerRobotInterface>(r =>
		{
			r.json = Text("src/data/default_design.json");
			r.loader = robotObj.Add<RobotLoader>(l => l.loader = loader);
		});

		// The orbit targets the robot's object. The main camera is a child of the root, so it
		// follows the orbit, while the zoom component sits on the camera itself.
		GameObject cameraRoot = Obj("CameraRoot");
		cameraRoot.Add<CameraZoomOrbit>(o => o.target = robotObj.transform);
		GameObject camObj = Obj("Main Camera", "MainCamera", cameraRoot);
		Camera cam = camObj.Add<Camera>();
		camObj.Add<GlowEffect>();
		CameraZoom zoom = camObj.Add<CameraZoom>();
		// The poster camera starts disabled and clears only the depth buffer, so whenever it
		// renders, it draws over the existing image instead of clearing it.
		Camera posterCam = Obj("PosterCamera").Add<Camera>(c =>
		{
			c.enabled = false;
			c.clearFlags = CameraClearFlags.Depth;
		});

		// The customizer's shared parts: its events, the tools frame, the save dialogs, the grids' data and managers.
		GameObject ui = Obj("Customizer", "CustomizerEvents");
		ui.Add<CustomizerEvents>();
		// The tools frame starts fully transparent.
		ToolsFrame frame = Image<ToolsFrame>(ui, "TOOLS_FRAME");
		frame.alpha = 0f;
		FullscreenBtn fullscreen = Image<FullscreenBtn>(ui, "FULLSCREEN_BUTTON", true);
		// The frame's own id is repeated as frameId, and its parts refer to elements by further
		// ids in the same style.
		ItemInfoFrame info = El<ItemInfoFrame>(ui, "INFO_FRAME", i =>
		{
			i.frameId = "INFO_FRAME";
			i.iconId = "INFO_ICON";
			i.nameId = "INFO_NAME";
			i.descriptionId = "INFO_DESCRIPTION";
			i.nameStyle = i.descriptionStyle = text;
			i.frameBackground = Tex("info_frame");
			i.iconBackground = Tex("info_icon");
			i.toolsFrame = frame;
		});
		MouseSelect select = ui.Add<MouseSelect>(m =>
		{
			m.infoFrame = info;
			m.partLibrary = parts;
		});
		// Three presets from dark to light, listed in the same order as the Matte, Metal and
		// Chrome toggles of the colours tab.
		MaterialPresets presets = ui.Add<MaterialPresets>(m => m.presets = new List<MaterialParameters>
		{
			new MaterialParameters(new Color(0.2f, 0.2f, 0.2f), new Color(0.3f, 0.3f, 0.3f)),
			new MaterialParameters(new Color(0.5f, 0.5f, 0.5f), new Color(0.7f, 0.7f, 0.7f)),
			new MaterialParameters(new Color(0.8f, 0.8f, 0.8f), Color.white)
		});
		// Screenshots are taken from the main camera alone; the poster camera is not in this list.
		ScreenshotTaker shots = ui.Add<ScreenshotTaker>(s => s.multiCameras = new[] { cam });
		// Builds one icon preset for each value of SetType, all with the same position and field
		// of view, so a newly added set type gets a preset without changes here.
		RobotUploader uploader = ui.Add<RobotUploader>(u =>
		{
			u.robot = robot;
			u.screenshotTaker = shots;
			u.camPresets = ui.Add<RobotIconPresets>(p => p.presets = new List<RobotIconPreset>(Array.ConvertAll((RobotComposer.SetType[])Enum.GetValues(typeof(RobotComposer.SetType)),
				s => new RobotIconPreset { setType = s, position = new Vector3(0f, 2f, -3f), fov = 30f })));
		});
		// The dialog owns its frame, its title, three slot buttons, a login button and a close
		// button, all added to the customizer object.
		SaveSlotsDialog saveDialog = ui.Add<SaveSlotsDialog>(d =>
		{
			d.robotInterface = robot;
			d.uploader = uploader;
			d.frame = Image<OnGUITexture>(ui, "SAVE_DIALOG_FRAME");
			d.title = Label(ui, "SAVE_DIALOG_TITLE", "Save your robot in a slot");
			d.slotButtons = new List<OnGUIIconTextButton> { Button(ui, "SAVE_SLOT_1", "Slot 1"), Button(ui, "SAVE_SLOT_2", "Slot 2"), Button(ui, "SAVE_SLOT_3", "Slot 3") };
			d.loginBtn = Button<LogInOutBtn>(ui, "SAVE_DIALOG_LOGIN", "Log in to save");
			d.cancelBtn = Button(ui, "SAVE_DIALOG_CANCEL", "Close");
		});
		// Built after the dialog so that its setter can point it at the dialog.
		SaveDesignBtn saveBtn = Button<SaveDesignBtn>(ui, "SAVE_BUTTON", "Save", b => b.saveDialog = saveDialog);
		// The prompt needs the customizer switch as well; that is assigned near the end, once the
		// switch exists.
		SaveOnQuit savePrompt = ui.Add<SaveOnQuit>(q =>
		{
			q.saveDialog = saveDialog;
			q.frame = Image<OnGUITexture>(ui, "QUIT_FRAME");
			q.question = Label(ui, "QUIT_QUESTION", "Save your robot before you leave?");
			q.saveBtn = Button(ui, "QUIT_SAVE", "Save");
			q.quitBtn = Button(ui, "QUIT_QUIT", "Leave");
			q.cancelBtn = Button(ui, "QUIT_CANCEL", "Stay");
		});
		ZoomBar zoombar = ui.Add<ZoomBar>(z =>
		{
			z.camZoom = zoom;
			z.plusIcon = Tex("zoom_plus");
			z.minusIcon = Tex("zoom_minus");
			z.background = Tex("zoom_bar");
		});

		// The init loader screen needs no more than its spinner texture.
		Obj("InitLoaderScreen").Add<InitLoaderScreen>(s => s.loadSpinner = Tex("load_spinner"));
		GameObject welcome = Obj("WelcomeScreen");
		welcome.Add<WelcomeScreen>(w =>
		{
			w.textStyle = text;
			w.mainFrame = Image<MainFrame>(welcome, "WELCOME_FRAME");
			w.mainTitle = Image<OnGUITexture>(welcome, "WELCOME_TITLE");
			w.frameTitle = Label(welcome, "WELCOME_FRAME_TITLE", "Robot designer");
			w.fullScreenBtn = fullscreen;
			w.newDesignBtn = Button(welcome, "WELCOME_NEW_DESIGN", "New design");
			w.loginBtn = Button<LogInOutBtn>(welcome, "WELCOME_LOGIN", "Log in");
			w.logoutBtn = Button<LogInOutBtn>(welcome, "WELCOME_LOGIN", "Log out");
			w.cameraRoot = cameraRoot;
			w.designsManager = welcome.Add<DesignsManager>(d =>
			{
				d.robotInterface = robot;
				d.gridElement = "WELCOME_DESIGNS";
				d.slotStyle = idle;
				d.emptySlotIcon = Tex("empty_slot");
			});
			w.mouseSelect = select;
		});

		// The parts grid gets the part library, the bundle loader and the robot so it can load and
		// attach a chosen part.
		GameObject construct = Obj("ConstructTab");
		BodyPartsGrid partsGrid = Grid<BodyPartsGrid>(construct, "CONSTRUCT_ITEMSGRID", g =>
		{
			g.partLibrary = parts;
			g.bundleLoader = loader;
			g.robotInterface = robot;
			g.progressStyle = text;
			g.infoFrame = info;
			g.mouseSelect = select;
		});
		EffectsGrid effectsGrid = Grid<EffectsGrid>(construct, "CONSTRUCT_EFFECTSGRID", g => g.infoFrame = info);
		DecalsGrid decalsGrid = Grid<DecalsGrid>(construct, "CONSTRUCT_DECALSGRID", g => g.infoFrame = info);
		// The effects library is created inside the manager's setter, and the loop then numbers
		// its items by position: "none" is 0, "flames" 1, "icey" 2.
		EffectsManager effects = ui.Add<EffectsManager>(m =>
		{
			m.effectsGrid = effectsGrid;
			m.robotInterface = robot;
			m.effectsLib = ui.Add<EffectsLibrary>(l => l.effects = new List<EffectItem>(Array.ConvertAll(new[] { "none", "flames", "icey" },
				e => new EffectItem { nameKey = "effect_" + e, descriptionKey = "effect_" + e + "_info", icon = Tex("effect_" + e) })));
			for (int i = 0; i < m.effectsLib.effects.Count; i++)
				m.effectsLib.effects[i].effectNum = i;
		});
		DecalsManager decalsManager = ui.Add<DecalsManager>(m =>
		{
			m.decalsLib = decals;
			m.decalsGrid = decalsGrid;
			m.robotInterface = robot;
		});
		// These tips sit on the customizer object, not the tab, and are shared by the construct
		// tab and the tab switch.
		OnGUITips constructTips = Tips(ui, "Click a part of the robot, then pick its replacement");
		construct.Add<BodyPartsTab>(t =>
		{
			t.toolFrameBack = frame;
			t.titleLabel = Label(construct, "CONSTRUCT_TITLE", "Construct");
			t.attachLabel = Label(construct, "CONSTRUCT_ATTACH", "Parts");
			t.effectsLabel = Label(construct, "CONSTRUCT_EFFECTS_LABEL", "Effects");
			t.decalsLabel = Label(construct, "CONSTRUCT_DECALS_LABEL", "Decals");
			t.itemsGrid = partsGrid;
			t.effectsGrid = effectsGrid;
			t.decalsGrid = decalsGrid;
			t.infoFrame = info;
			// Both edge detection components are added to the main camera here, on the tab's
			// behalf.
			t.edgeDetect = camObj.Add<EdgeDetectMeshLines>();
			t.edgeDetectCombine = camObj.Add<EdgeDetectCombine>();
			t.saveBtn = saveBtn;
			t.constructTips = constructTips;
			t.cameraZoom = zoom;
		});

		GameObject colors = Obj("ColorsTab");
		colors.Add<FinalizeDesignScreen>(f =>
		{
			f.robotInterface = robot;
			f.toolFrameBack = frame;
			f.titleLabel = Label(colors, "COLORS_TITLE", "Colours");
			f.colorPicker = El<OnGUIColorPicker>(colors, "COLORS_PICKER", p =>
			{
				p.sideBarId = "COLORS_PICKER_HUE";
				p.pickerLabel = Label(colors, "COLORS_PICKER_LABEL", "Pick a colour");
			});
			f.colorToggles = new List<OnGUIIconTextButton> { Button(colors, "COLORS_PRIMARY", "Primary"), Button(colors, "COLORS_SECONDARY", "Secondary"), Button(colors, "COLORS_DECAL", "Decal") };
			f.materialsTitle = Label(colors, "MATERIALS_TITLE", "Material");
			f.materialToggles = new List<OnGUIIconTextButton> { Button(colors, "MATERIAL_1", "Matte"), Button(colors, "MATERIAL_2", "Metal"), Button(colors, "MATERIAL_3", "Chrome") };
			f.materialPresets = presets;
			f.tutorialTips = Tips(colors, "Pick a colour for each of the three paints");
			f.saveBtn = saveBtn;
		});

		// The poster tab: the posters, the robot's name, flag, pose and tagline, and the share buttons.
		GameObject poster = Obj("PosterTab");
		// Both posters share this camera spot, 1.5 up and 6 back from the origin.
		Transform spot = Obj("PosterCameraSpot").transform;
		spot.position = new Vector3(0f, 1.5f, -6f);
		PostersGrid postersGrid = Grid<PostersGrid>(poster, "SHARE_POSTERS_GRID", g => g.library = poster.Add<PostersLibrary>(l => l.posters = new List<PosterItem>
		{
			Poster("poster_hangar", PosterType.Normal, 0, spot),
			Poster("poster_blueprint", PosterType.Blueprint, 1, spot)
		}));
		// Each country pairs its name with a flag texture called "flag_" plus the name.
		CountryLibrary countries = poster.Add<CountryLibrary>(c => c.countries = new List<CountryLibrary.Country>(Array.ConvertAll(new[] { "france", "japan", "united_states" },
			n => new CountryLibrary.Country(n, Tex("flag_" + n)))));
		// Added bare so that pose options can refer to it; its fields are filled further down,
		// once everything they point to exists.
		ShareDesignScreen share = poster.Add<ShareDesignScreen>();
		FlagScreen flagScreen = poster.Add<FlagScreen>(f =>
		{
			f.hoverSound = hover;
			f.clickSound = click;
			f.countries = countries;
			f.background_normal = Tex("flag_button");
			f.background_hover = Tex("flag_button_hover");
			f.normalTextStyle = f.selectedTextStyle = f.hoverTextStyle = text;
			f.scrollBarSkin = new GUISkin();
			f.noneTexture = Tex("flag_none");
			f.label = Label(poster, "SHARE_FLAG_TITLE", "Pick a flag");
		});
		FlagSelector flags = poster.Add<FlagSelector>(f =>
		{
			f.hoverSound = hover;
			f.clickSound = click;
			f.flagScreen = flagScreen;
			f.countries = countries;
			f.background_normal = Tex("flag_field");
			f.background_hover = Tex("flag_field_hover");
			f.emptyFlag = Tex("flag_empty");
			f.textStyle = text;
			f.posters = postersGrid;
			f.label = Label(poster, "SHARE_POSTER_FLAG_LABEL", "Flag");
		});
		// The flag screen is created before the selector, so its back-link to the selector is set
		// here.
		flagScreen.selector = flags;
		JaegerName jaegerName = poster.Add<JaegerName>(j =>
		{
			j.hoverSound = hover;
			j.clickSound = click;
			j.profanity = poster.Add<Profanity>();
			j.posters = postersGrid;
			j.label = Label(poster, "SHARE_JAEGER_NAME_LABEL", "Name");
			j.background_normal = Tex("name_field");
			j.background_hover = Tex("name_field_hover");
			j.textStyle = j.backgroundTextStyle = text;
		});
		Tagline tagline = poster.Add<Tagline>(t =>
		{
			t.label = Label(poster, "SHARE_TAGLINE_LABEL", "Tagline");
			t.posters = postersGrid;
			t.button_none = Button(poster, "SHARE_TAGLINE_NONE", "None");
			t.lines = new[]
			{
				new Tagline.TagLineInfo { tagline = "tagline_1", button = Button(poster, "SHARE_TAGLINE_1", "Defender") },
				new Tagline.TagLineInfo { tagline = "tagline_2", button = Button(poster, "SHARE_TAGLINE_2", "Titan") }
			};
		});
		// The blueprint renderer draws the robot with its own preset and keeps a second preset for
		// the player's shader.
		PosterRenderer renderer = poster.Add<PosterRenderer>(r =>
		{
			r.postersGrid = postersGrid;
			r.posterCamera = posterCam;
			r.blueprint = poster.Add<BlueprintRenderer>(b =>
			{
				b.robotInterface = robot;
				b.cam = posterCam;
				b.blueprintShaderPreset = new RobotShaderPreset { primary = new Color(0.1f, 0.3f, 0.8f), secondary = Color.white, decal = Color.white, rim = Color.white, rimPow = 2f };
				b.playerShaderCopy = new RobotShaderPreset();
			});
			r.jaegerName = jaegerName;
			r.flagSelector = flags;
			r.countries = countries;
			r.tagline = tagline;
			r.creditsStyle = text;
		});
		share.flagScreen = flagScreen;
		share.toolFrameBack = frame;
		share.titleLabel = Label(poster, "SHARE_TITLE", "Poster");
		share.selectPosterLabel = Label(poster, "SHARE_SELECT_POSTER", "Pick a poster");
		share.posterRenderer = renderer;
		share.sharingLabel = Label(poster, "SHARE_SHARING_LABEL", "Share");
		// The label given is the key "download_poster", in the same form as the social buttons'
		// "share_..." labels.
		share.downloadBtn = Share<DownloadPosterBtn>(poster, "SHARE_DOWNLOAD", "download_poster", d =>
		{
			d.screenshotTaker = shots;
			d.postersGrid = postersGrid;
			d.posterRenderer = renderer;
			d.feedbackText = text;
		});
		share.facebookBtn = SocialShare(poster, "SHARE_FACEBOOK", ShareBtn.Platform.Facebook, shots, renderer);
		share.twitterBtn = SocialShare(poster, "SHARE_TWITTER", ShareBtn.Platform.Twitter, shots, renderer);
		share.tumblrBtn = SocialShare(poster, "SHARE_TUMBLR", ShareBtn.Platform.Tumblr, shots, renderer);
		share.poseOptions = poster.Add<PoseOptions>(p =>
		{
			p.customizer = robot;
			p.shareScreen = share;
			p.posterRenderer = renderer;
			p.hoverSound = hover;
			p.clickSound = click;
			p.label = Label(poster, "SHARE_POSE_LABEL", "Pose");
			p.textStyle = p.nextButtonStyle = p.prevButtonStyle = text;
			p.poseAnims = new[] { "pose_guard", "pose_victory", "pose_launch" };
			p.defaultAnim = "idle";
		});
		share.jaegerName = jaegerName;
		share.tagline = tagline;
		share.flagSelector = flags;
		share.previewBtn = Image<PreviewButton>(poster, "SHARE_PREVIEW_BUTTON", true);
		share.previewBtnPoster = Image<PreviewButton>(poster, "SHARE_PREVIEW_POSTER_BUTTON", true);
		share.tutorialTips = Tips(poster, "Name your robot and pick its flag");
		share.cameraZoom = zoom;

		// Four tab buttons; the last, for quitting, has an empty label.
		GameObject customizer = Obj("CustomizerScreen");
		CustomizerIntefaceSwitch tabs = customizer.Add<CustomizerIntefaceSwitch>(c =>
		{
			c.defaultSlotName = "Construct";
			c.robotInterface = robot;
			c.tabButtons = customizer.Add<TabButtons>(t =>
			{
				t.tabBar = Image<OnGUITexture>(customizer, "TAB_BAR");
				t.buttons = new List<OnGUIIconTextButton> { Button(customizer, "TAB_CONSTRUCT", "Construct"), Button(customizer, "TAB_COLORS", "Colours"),
					Button(customizer, "TAB_POSTER", "Poster"), Button(customizer, "TAB_QUIT", "") };
			});
			c.cameraRoot = cameraRoot;
			c.loadStyle = text;
			c.mouseSelect = select;
			c.toolFrameBack = frame;
			c.partsGrid = partsGrid;
			c.effectsManager = effects;
			c.decalsManager = decalsManager;
			c.materialPresets = presets;
			c.constructTips = constructTips;
			c.savePrompt = savePrompt;
			c.zoombar = zoombar;
			c.fullscreen = fullscreen;
			c.shareScreen = share;
			c.tipIcon = Tex("tip");
			c.panIcon = Tex("pan");
			c.rotateIcon = Tex("rotate");
			c.tipTextAsset = text;
		});
		// Closes the link the quit prompt was missing: the tab switch exists only from here on.
		savePrompt.customizer = tabs;
		// The screen manager comes last and reads its screen definitions from the screens file
		// under src/external.
		Obj("ScreenManager").Add<ScreenManager>(s => s.interfaceDefinition = Text("src/external/designer_screens.json.txt"));
	}

	/// <summary>
	/// Both posters use the same horizontal layout elements for the logo, the flag icon and the
	/// flag name; their background is a blank 256x128 texture with the poster's name.
	/// </summary>
	static PosterItem Poster(string name, PosterType type, int pose, Transform spot)
	{
		return new PosterItem
		{
			nameKey = name,
			icon = Tex(name + "_icon"),
			type = type,
			allowName = true,
			pose = pose,
			logoElement2D = "POSTER_HOR_LOGO",
			backgroundImage = new Texture2D(256, 128) { name = name },
			cameraTransform = spot,
			textStyle = text,
			flagNameStyle = text,
			taglineStyle = text,
			flagIconElem = "POSTER_HOR_FLAG_ICON",
			flagNameElem = "POSTER_HOR_FLAG_NAME"
		};
	}

	/// <summary>
	/// The label is derived from the platform: Platform.Twitter gives "share_twitter".
	/// </summary>
	static ShareBtn SocialShare(GameObject go, string id, ShareBtn.Platform platform, ScreenshotTaker shots, PosterRenderer renderer)
	{
		return Share<ShareBtn>(go, id, "share_" + platform.ToString().ToLower(), b =>
		{
			b.platform = platform;
			b.screenshotTaker = shots;
			b.posterRenderer = renderer;
		});
	}
}
