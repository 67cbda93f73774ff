using UnityEngine;
using static Build;

// The game's scenes in build order, then the scenes it loads by name, and the asset bundles it loads.
public static partial class GameScenes
{
	static readonly string[] styleNames =
	{
		"CodeText", "DialogButtonStyle", "DialogPopupStyle", "DialogTextStyle", "GlobeText", "KaijuText", "KaijuTitleText",
		"LinksWindowStyle", "PauseMenuButtonStyle", "PauseSmallTitleStyle", "PauseTextStyle", "PauseTitleStyle", "audi_title_style",
		"loading_progress_style", "loading_text_style", "scan_subtitle_style", "scan_title_style", "sm_sim_loading"
	};

	public static void Fill()
	{
		Host.AddScene("SplashScreen", Splash);
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("_AdditiveMenuComponents", MenuComponents);
		FillHub();
		FillTools();
	}

	static void Splash()
	{
		Obj("Master2D", "Master2D").Add<Master2D>();
		Layout("layout.txt", GameObject.FindWithTag("Master2D"));
		Obj("Splash").Add<SplashScreen>(s => s.logo = Tex("logo"));
	}

	static void MainMenu()
	{
		GameObject root = Obj("MainMenuRoot");
		PlayMusic music = Obj("Music", null, root).Add<PlayMusic>(m =>
		{
			m.asset = Sound("menu_music", 60f);
			m.autoPlay = false;
		});
		Obj("MainMenu", null, root).Add<MainMenu>(m =>
		{
			m.background = Tex("mainmenu_background");
			m.exclamationIcon = Tex("exclamation");
			m.buttonStyle = Style("MainMenuButton");
			m.destroyRoot = root;
			m.loadingIcon = Tex("loading_icon");
			m.clickSound = Sound("click");
			m.music = music;
		});
	}

	// The components every menu and hub scene shares: input, styles, the 2D layout, the start-up steps
	// (localization, subtitles) and the sound settings (the sound, pause and full-screen buttons are the HUDs').
	static void MenuComponents()
	{
		Obj("Input", "Input").Add<MouseLock>();
		Obj("GUIStyleList", "GUIStyleList").Add<GUIStyleList>(l => l.styles = System.Array.ConvertAll(styleNames, Style));
		GameObject master = Obj("Master2D", "Master2D");
		master.Add<Master2D>();
		Layout("layout.txt", master);
		GameObject init = Obj("LevelInitialization");
		Localization localization = Obj("Localization", null, init).Add<Localization>(l => l.sheetIdentifiers = new[] { "Game", "Images", "Links", "Voice-commentary" });
		Subtitles subtitles = Obj("Subtitles", "Subtitles", init).Add<Subtitles>(s => s.textStyle = Style("SubtitleStyle"));
		init.Add<LevelInitialization>(l => l.initializers = new System.Collections.Generic.List<Initializer> { localization, subtitles });
		Obj("AudioSettings").Add<AudioSettings>();
		GameObject tracker = Obj("GA_SystemTracker");
		tracker.Add<GA_CustomTrackingGame>();
		tracker.Add<GA_CustomTrackingGameEvents>();
		MenuHubComponents();
	}
}
