using UnityEngine;
using static Build;

// The developer tools: the keys every scene shares, the direct start of a mission scene, and the test levels.
public static partial class GameScenes
{
	static void FillTools()
	{
		Host.AddScene("PerformanceTest", PerformanceTest);
		Host.AddScene("TestLoad", RobotLoadTest);
	}

	// In the shared menu scene: F full screen, O quality, ] the version.
	static void DevTools()
	{
		GameObject go = Obj("DevTools");
		go.Add<Hotkeys>();
		go.Add<ToggleQuality>();
		go.Add<VersionGUI>(v =>
		{
			v.version = "1.0.0";
			v.guiStyleAsset = Style("VersionStyle");
		});
	}

	// On a mission scene's root (the object tagged SceneContainer): started directly, it loads the shared scenes
	// and raises the start-up events itself.
	static void EditorPlay(GameObject container, Missions.MissionType mission)
	{
		container.Add<EnableEditorPlay>(e =>
		{
			e.missionToStart = mission;
			e.loadingIcon = Tex("loading_icon");
		});
	}

	// Mission 1 with the city parts the performance tester switches by name (keys 1 to 6; 7 the player) and the
	// frame-rate counter.
	static void PerformanceTest()
	{
		Mission1();
		GameObject city = Obj("City");
		foreach (string part in new[] { "CityBlocks", "Environment Art", "CityFog", "Rain", "CityWall" })
			Obj(part, null, city);
		foreach (string road in new[] { "parking lots", "polySurface159", "polySurface160" })
			Obj(road, null, city).Add<MeshRenderer>();
		GameObject tools = Obj("PerformanceTester");
		tools.Add<PerformanceTester>();
		tools.Add<FpsCounter>();
	}

	// A robot loaded from a design and built, on its own.
	static void RobotLoadTest()
	{
		GameObject go = Obj("TestLoad", "BundleLoader");
		BundleLoader bundles = go.Add<BundleLoader>();
		go.Add<TestLoad>(t =>
		{
			t.json = Text("src/data/default_design.json");
			t.loader = go.Add<RobotLoader>(r => r.loader = bundles);
		});
	}
}
