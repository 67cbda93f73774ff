/*
 * Drives the hub, simulator room, bundle loading and camera layering through the scripted Host.
 * Fresh and Start are entry points other test classes also call: Fresh resets the data path,
 * GameEvents and bundle handles, and Start then boots Program at an optional scene and sends the
 * page parameters unless ParameterGetter already reports ready. IntoSimulatorRoom builds on Start
 * with the clicks and mouse moves that walk through the hangar door. Several tests depend on
 * static state such as DoorUnlocks and PlayerPrefs, so they set what they need before starting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HubTests
{
	// The game's own reset (as LevelReloader does it): no listeners or bundle handles left from an earlier run.
	internal static void Fresh()
	{
		Application.dataPath = System.IO.Path.Combine(Build.root, "src");
		GameEvents.Reset();
		new GameObject("Reset").AddComponent<BundleLoader>().Cleanup();
	}

	// The program started at a scene by name (the editor's play) or from the start, with the page's parameters sent.
	internal static void Start(string level = null)
	{
		Fresh();
		Program.Start(false, line => { }, false, level);
		// ParameterGetter.ready is static and may still be true from an earlier run, in which case
		// sending again is skipped.
		if (!ParameterGetter.ready)
			new Script("frames 5", "send Parameters ReceiveParameters language=en").Run();
	}

	[Fact]
	public void TheHubsDoorLeadsToTheSimulatorRoomWhosePortalEntersMission1()
	{
		Fresh();
		Program.Start(false, line => { });
		BundleLoader.BundleHandle entered = null;
		// Keeps the handle of the scene the player enters for the checks at the end.
		GameEvents.onPlayerEnteredScene.Subscribe((robot, scene) => entered = scene);
		if (!ParameterGetter.ready)
			new Script("frames 5", "send Parameters ReceiveParameters language=en").Run();
		// After PLAY_GAME the mouse moves and clicks; a drawn CANCEL control shows the dialog came
		// up.
		new Script("click PLAY_GAME", "frames 300", "mouse 1200 100", "mouse 640 420", "key Mouse0").Run();
		Assert.Contains(Host.drawn, c => c.text == "CANCEL");
		// Cancelling and typing a wrong code must leave the typed text showing, no CANCEL or tick
		// icon drawn, and no cheat recorded.
		new Script("click CANCEL", "click CHEAT_WINDOW_TYPE_AREA", "type WRONGCODE", "frames 2").Run();
		Assert.Contains(Host.drawn, c => c.kind == "TextField" && c.text == "WRONGCODE");
		Assert.DoesNotContain(Host.drawn, c => c.text == "CANCEL" || c.text == "tick_icon");
		Assert.False(Cheats.usedCheat);

		// This click takes the player through the door: Shatterdome is gone and MysticalSpace is
		// loaded.
		new Script("mouse 900 600", "mouse 380 280", "key Mouse0", "frames 150").Run();
		Assert.Null(GameObject.Find("Shatterdome"));
		Assert.NotNull(GameObject.Find("MysticalSpace"));
		// Walking forward reaches the portal; the entered scene must be Mission1, match
		// LevelReloader's current scene, and set the mission type.
		new Script("hold W 70", "frames 100", "hold W 60").Run();
		Assert.Equal("Mission1", entered.sceneName);
		Assert.Same(entered, LevelReloader.currentScene);
		Assert.Null(GameObject.Find("MysticalSpace"));
		Assert.Equal(Missions.MissionType.Mission1, CurrentMission.missionType);
	}

	// From the start through the hangar's door into the simulator room.
	internal static void IntoSimulatorRoom()
	{
		Start();
		new Script("click PLAY_GAME", "frames 300", "mouse 900 600", "mouse 380 280", "key Mouse0", "frames 150").Run();
	}

	[Fact]
	public void AMissionsDoorStaysLockedWithItsCrossUntilTheMissionBeforeIsFinished()
	{
		// Every mission is marked unfinished first, since finishedMissions is static and earlier
		// tests may have finished some.
		foreach (Missions.MissionType type in System.Enum.GetValues(typeof(Missions.MissionType)))
			DoorUnlocks.finishedMissions[type] = false;
		IntoSimulatorRoom();
		DoorController Door(int n) => GameObject.Find("Door" + n).GetComponent<DoorController>();
		Assert.True(Door(2).isLocked && Door(2).cross.enabled);
		Assert.Equal("MISSION_LOCKED", Door(2).missionCategoryText.GetComponent<LocalizedTextMesh>().key);
		Assert.False(Door(1).isLocked || Door(1).cross.enabled);

		// Finishing Mission1 and reloading MysticalSpace must unlock door 2 with its category key,
		// while door 3 stays locked.
		DoorUnlocks.SetMissionFinished(Missions.MissionType.Mission1);
		Hierarchy.GetComponentWithTag<LevelReloader>("LevelReloader").Reload("MysticalSpace");
		new Script("frames 100").Run();
		Assert.False(Door(2).isLocked || Door(2).cross.enabled);
		Assert.Equal("MISSION2_CATEGORY", Door(2).missionCategoryText.GetComponent<LocalizedTextMesh>().key);
		Assert.True(Door(3).isLocked && Door(3).cross.enabled);
		// The HUD's rank rises with the finished mission, its icon with it.
		Assert.Contains(Host.drawn, c => c.text == "Pilot");
		Assert.Contains(Host.drawn, c => c.text == "rank_icon_1");
	}

	[Fact]
	public void LookingUpOrDownBringsEachWeaponSlotUnderTheViewsCentreAndAClickGivesItTheNextWeapon()
	{
		// A known selection is stored before the room loads, so slot cycling starts from it.
		PlayerPrefs.SetString("defaultSelection", "headwrecker,chestlauncher,pulsegauntlet");
		IntoSimulatorRoom();
		// The three mouse heights aim at slots one to three, and one click on each moves that slot
		// to its next weapon.
		new Script("mouse 380 247", "frames 5", "key Mouse0", "frames 30", "mouse 380 249", "frames 5", "key Mouse0", "frames 30",
			"mouse 380 253", "frames 5", "key Mouse0", "frames 30").Run();
		WeaponManager weapons = Hierarchy.GetComponentWithTag<WeaponManager>("BundleLoader");
		Assert.Equal(new[] { Missions.WeaponType.OrbitalGuillotine, Missions.WeaponType.Incinerator, Missions.WeaponType.StrobeCannon },
			new[] { WeaponManager.WeaponSlot.slot1, WeaponManager.WeaponSlot.slot2, WeaponManager.WeaponSlot.slot3 }.Select(s => weapons.GetWeaponForSlot(s).type));
		// Stores the same selection again so later tests start from it.
		PlayerPrefs.SetString("defaultSelection", "headwrecker,chestlauncher,pulsegauntlet");
	}

	[Fact]
	public void BundleHandlesAreSharedByNameAndASceneBundleLoadsTheLevelNamedAfterIt()
	{
		Fresh();
		Host.Reset();
		// scene_Probe yields no prefab and is loaded as a scene, while normal_probe yields a
		// GameObject named Prefab.
		Host.AddScene("Probe", () => new GameObject("Content") { tag = "SceneContainer" });
		Host.bundles["scene_Probe"] = () => null;
		Host.bundles["normal_probe"] = () => new GameObject("Prefab");
		BundleLoader loader = new GameObject("Loader").AddComponent<BundleLoader>();
		loader.LoadBundle("scene_Probe", out BundleLoader.BundleHandle scene, true);
		loader.LoadBundle("normal_probe", out BundleLoader.BundleHandle normal);
		// A second load of scene_Probe must hand back the same handle.
		loader.LoadBundle("scene_Probe", out BundleLoader.BundleHandle again, true);
		Host.Run(120);
		Assert.Same(scene, again);
		Assert.Equal("Probe", scene.sceneName);
		Assert.Equal("Content", scene.sceneContent.name);
		// The loaded content is expected to lose its SceneContainer tag and read Untagged.
		Assert.Equal("Untagged", scene.sceneContent.tag);
		Assert.Equal("Prefab", normal.prefab.name);

		GameObject first = scene.sceneContent;
		// After Cleanup the scene handle is still shared by name but gets new content, while the
		// normal bundle gets a new handle.
		loader.Cleanup();
		loader.LoadBundle("scene_Probe", out again, true);
		loader.LoadBundle("normal_probe", out BundleLoader.BundleHandle fresh);
		Host.Run(3);
		Assert.Same(scene, again);
		Assert.NotSame(first, scene.sceneContent);
		Assert.NotSame(normal, fresh);
	}

	[Fact]
	public void TheSimulatorRoomsCodeWindowTypesOneLetterATenthOfASecond()
	{
		IntoSimulatorRoom();
		// Reads the length of the label drawn in the code window's rectangle, or 0 when none is
		// drawn.
		int Typed() => Host.drawn.Where(c => c.kind == "Label" && c.screen == new Rect(20, 120, 300, 360)).Select(c => c.text.Length).FirstOrDefault();
		new Script("frames 50").Run();
		int before = Typed();
		new Script("frames 100").Run();
		// 100 frames should add about 20 letters, with one letter of slack either side; that is a
		// letter per tenth of a second if 100 frames make two seconds.
		Assert.InRange(Typed() - before, 19, 21);
	}

	[Fact]
	public void TheHighestCameraLayerWinsAndAFadingOneSharesWithTheLayersBelow()
	{
		Host.Reset();
		CameraControl control = new GameObject("Camera", typeof(Camera)).AddComponent<CameraControl>();
		CameraFixedPosition Fixed(Vector3 at)
		{
			CameraFixedPosition c = new GameObject("Fixed").AddComponent<CameraFixedPosition>();
			c.position = at;
			c.rotation = Quaternion.identity;
			return c;
		}
		// One cut has no layer argument and one goes to layer 3; the camera must follow layer 3's
		// point.
		control.HardCut(Fixed(Vector3.right * 4f));
		control.HardCut(Fixed(Vector3.up * 4f), 3);
		Host.Run(3);
		Assert.True(control.mainCamera.transform.position == Vector3.up * 4f);
		// Crossfading layer 3 to null over one second blends it out: 25 frames in, the camera is
		// about halfway between both points, and 30 frames later it rests on the first cut's
		// point.
		control.CrossFade(null, 1f, 3);
		Host.Run(25);
		Vector3 half = control.mainCamera.transform.position;
		Assert.InRange(half.x, 1.5f, 2.5f);
		Assert.InRange(half.y, 1.5f, 2.5f);
		Host.Run(30);
		Assert.True(control.mainCamera.transform.position == Vector3.right * 4f);

		// A crossfade asked for while the layer still fades out waits for it, and then fades in.
		control.HardCut(Fixed(Vector3.up * 4f), 3);
		control.CrossFade(null, 1f, 3);
		Host.Run(10);
		// The forward point is asked for ten frames into the fade-out and must be where the camera
		// ends.
		control.CrossFade(Fixed(Vector3.forward * 4f), 0.2f, 3);
		Host.Run(80);
		Assert.True(control.mainCamera.transform.position == Vector3.forward * 4f);

		// A lone layer fading in to where the camera already is leaves it there.
		control.RemoveLayer(0);
		control.RemoveLayer(3);
		control.CrossFade(Fixed(Vector3.forward * 4f), 1f, 2);
		Host.Run(25);
		Assert.True(control.mainCamera.transform.position == Vector3.forward * 4f);
	}

	[Fact]
	public void AFailedBundleDownloadIsTriedAgainByTheNextLoad()
	{
		Fresh();
		Host.Reset();
		BundleLoader loader = new GameObject("Loader").AddComponent<BundleLoader>();
		// normal_late is registered only after this first load, which is expected to end invalid.
		loader.LoadBundle("normal_late", out BundleLoader.BundleHandle failed);
		Host.Run(120);
		Assert.False(failed.isValid);
		Host.bundles["normal_late"] = () => new GameObject("Late");
		// Loading the same name again must retry rather than return the failed handle.
		loader.LoadBundle("normal_late", out BundleLoader.BundleHandle again);
		Host.Run(120);
		Assert.True(again.isValid);
		Assert.Equal("Late", again.prefab.name);
	}
}
