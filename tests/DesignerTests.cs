/*
 * xUnit checks of the robot designer. Most tests reset shared state with HubTests.Fresh, start the
 * program with Program.Start, whose second argument receives lines of its output, replay a Script
 * of steps such as clicks on labelled controls and frame counts, then inspect scene objects found
 * by name. Others test single pieces directly: a hand-built screen graph, the profanity filter,
 * the colour picker, part bundle names and the item info frame.
 */
using System.Collections;
using System.Collections.Generic;
using Spaghetti;
using UnityEngine;
using Xunit;
using Part = RobotPartHandle.PartType;
using Set = RobotComposer.SetType;

public class DesignerTests
{
	/// <summary>
	/// Makes SendEvent and SendSwitchEvent callable from the test, so screen events can be fired
	/// without a UI click.
	/// </summary>
	class Probe : InterfaceScreen
	{
		public void Send(string e, params NamedValue[] values)
		{
			SendEvent(e, values);
		}

		public void Switch(string e)
		{
			SendSwitchEvent(e);
		}
	}

	[Fact]
	public void ANewDesignReachesTheColoursTabAndIsSavedWithItsNewPartAndColour()
	{
		HubTests.Fresh();
		Program.Start(true, line => { });
		new Script("frames 150", "click Log in", "frames 80", "click New design", "frames 500", "click gypsy", "frames 60",
			"click  2. Colours", "frames 20", "click COLORS_PICKER", "frames 5", "click Save", "frames 5", "click Slot 1", "frames 5").Run();
		Assert.True(GameObject.Find("ColorsTab").GetComponent<FinalizeDesignScreen>().panel.IsActive());
		Assert.False(GameObject.Find("WelcomeScreen").GetComponent<WelcomeScreen>().panel.IsActive());
		Hashtable design = SessionManager.instance.designs["slot1"];
		Assert.Equal("scene_gypsy_head", ((Hashtable)((Hashtable)design["parts"])["head"])["file"]);
		Assert.NotEqual("3C4650FF", ((Hashtable)design["material"])["primary"]);
	}

	[Fact]
	public void AClickOnTheRobotsArmSelectsItSoTheGridChangesTheArmAndNotTheHead()
	{
		HubTests.Fresh();
		Program.Start(true, line => { });
		new Script("frames 150", "click New design", "frames 500", "mouse 556 192", "key Mouse0", "frames 150", "click gypsy", "frames 60").Run();
		RobotHandle robot = GameObject.Find("RobotInterface").GetComponent<CustomizerRobotInterface>().handle;
		Assert.Equal(Set.gypsy, robot.boneConnections.bones[Part.lowerArmLeft].GetComponentInChildren<RobotPart>().setType);
		Assert.Equal(Set.striker, robot.boneConnections.bones[Part.head].GetComponentInChildren<RobotPart>().setType);
	}

	[Fact]
	public void EachPosePlaysOnTheRobotAndTheChosenOneIsKeptAcrossATabChange()
	{
		HubTests.Fresh();
		Program.Start(true, line => { });
		new Script("frames 150", "click New design", "frames 500", "click  3. Poster", "frames 60").Run();
		Animation anim = GameObject.Find("RobotInterface").GetComponent<CustomizerRobotInterface>().handle.gameObject.GetComponentInChildren<Animation>();
		Assert.True(anim.IsPlaying("pose_guard"));
		new Script("click SHARE_POSE_NEXT", "frames 5").Run();
		Assert.True(anim.IsPlaying("pose_victory"));
		new Script("click SHARE_POSE_NEXT", "frames 5", "click  2. Colours", "frames 20").Run();
		Assert.True(anim.IsPlaying("idle"));
		new Script("click  3. Poster", "frames 60").Run();
		Assert.True(anim.IsPlaying("pose_launch"));
	}

	[Fact]
	public void APosterWithAFixedPoseShowsTheDefaultAnimationAndKeepsItWhenThePosterTabIsReopened()
	{
		HubTests.Fresh();
		List<string> lines = new List<string>();
		Program.Start(true, lines.Add);
		new Script("frames 150", "click New design", "frames 500").Run();
		// Set before the Poster tab opens, so the first poster carries pose -1 from the start; the
		// tab must then play idle and log no InvalidOperationException.
		GameObject.Find("PosterTab").GetComponent<PostersLibrary>().posters[0].pose = -1;
		new Script("click  3. Poster", "frames 60").Run();
		Animation anim = GameObject.Find("RobotInterface").GetComponent<CustomizerRobotInterface>().handle.gameObject.GetComponentInChildren<Animation>();
		Assert.True(anim.IsPlaying("idle"));
		Assert.DoesNotContain(lines, l => l.Contains("InvalidOperationException"));
		new Script("click poster_blueprint_icon", "frames 20").Run();
		Assert.True(anim.IsPlaying("pose_victory"));
		// After poster_hangar_icon is picked, leaving and reopening the tab must go back to idle
		// and not keep the blueprint poster's victory pose.
		new Script("click poster_hangar_icon", "frames 5", "click  2. Colours", "frames 20", "click  3. Poster", "frames 60").Run();
		Assert.True(anim.IsPlaying("idle"));
		Assert.False(anim.IsPlaying("pose_victory"));
	}

	[Fact]
	public void APosePlaysOnTheRobotOfASecondDesignLoadedAfterTheFirstIsQuit()
	{
		HubTests.Fresh();
		Program.Start(true, line => { });
		new Script("frames 150", "click New design", "frames 500", "click tab_quit", "frames 5", "click Leave", "frames 30",
			"click New design", "frames 500", "click  3. Poster", "frames 60", "click SHARE_POSE_NEXT", "frames 5").Run();
		// Looked up only after the second design loads, so it is the second robot's Animation that
		// must play the pose.
		Animation anim = GameObject.Find("RobotInterface").GetComponent<CustomizerRobotInterface>().handle.gameObject.GetComponentInChildren<Animation>();
		Assert.True(anim.IsPlaying("pose_victory"));
	}

	[Fact]
	public void ADesktopPlayerWritesTheDownloadedPosterBesideTheDataFolder()
	{
		HubTests.Fresh();
		Program.Start(true, line => { });
		new Script("frames 150", "click New design", "frames 500", "click  3. Poster", "frames 60", "click poster_blueprint_icon", "frames 10").Run();
		// dir is a fresh folder under the temp path; dataPath points at its src subfolder, so the
		// poster is expected in the Posters folder beside it.
		string data = Application.dataPath, dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.dataPath = System.IO.Path.Combine(dir, "src");
		try
		{
			new Script("click Download", "frames 5").Run();
		}
		finally
		{
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.dataPath = data;
		}
		string[] files = System.IO.Directory.GetFiles(System.IO.Path.Combine(dir, "Posters"), "DESIGN_*.png");
		long size = files.Length == 1 ? new System.IO.FileInfo(files[0]).Length : 0;
		System.IO.Directory.Delete(dir, true);
		Assert.Contains(Host.drawn, c => c.text.StartsWith("POSTER SAVED AS: DESIGN_"));
		Assert.Single(files);
		Assert.True(size > 0);
	}

	[Fact]
	public void ScreenEventsFollowTheGraphsSlotsAndAnEventWithNoSlotThrows()
	{
		Host.Reset();
		Probe start = new GameObject("A").AddComponent<Probe>(), tabs = new GameObject("S").AddComponent<Probe>();
		Probe one = new GameObject("B").AddComponent<Probe>(), two = new GameObject("C").AddComponent<Probe>();
		// A is a Start panel whose Go output leads to the Switch panel S, whose One and Two
		// outputs lead to screens B and C; each panel's object field matches a game object created
		// above.
		new GameObject("Graph").AddComponent<SpaghettiMachine>().LoadFromString("{\"panels\": [{\"id\": \"A\", \"type\": \"Start\", \"object\": \"A\", \"outputs\": [[\"Go\", \"S\"]]}, " +
			"{\"id\": \"S\", \"type\": \"Switch\", \"object\": \"S\", \"outputs\": [[\"One\", \"B\"], [\"Two\", \"C\"]]}, " +
			"{\"id\": \"B\", \"type\": \"Screen\", \"object\": \"B\"}, {\"id\": \"C\", \"type\": \"Screen\", \"object\": \"C\"}]}");
		start.panel.Activate();
		start.Send("Go", new NamedValue("default", "Two"));
		Assert.False(start.panel.IsActive());
		Assert.True(tabs.enabled);
		Assert.Equal("Two", tabs.panel.GetVariable("default"));
		tabs.Switch("One");
		tabs.Switch("Two");
		Assert.True(tabs.panel.IsActive());
		Assert.False(one.panel.IsActive());
		Assert.True(two.panel.IsActive());
		// Three is no output of S, so the switch throws KeyNotFoundException, after which C is
		// inactive as well.
		Assert.Throws<KeyNotFoundException>(() => tabs.Switch("Three"));
		Assert.False(two.panel.IsActive());
	}

	[Fact]
	public void ProfanityMasksAListedWordAlsoInDigitsAndLeavesOthers()
	{
		HubTests.Fresh();
		Program.Start(true, line => { });
		Host.Run(3);
		Profanity profanity = GameObject.Find("PosterTab").GetComponent<Profanity>();
		// Each masked word becomes one asterisk per character, four for DARN and six for D4RN1T,
		// while IRON GUARD passes unchanged.
		Assert.Equal("**** BOT", profanity.FilterInput("DARN BOT"));
		Assert.Equal("****** BOT", profanity.FilterInput("D4RN1T BOT"));
		Assert.Equal("IRON GUARD", profanity.FilterInput("IRON GUARD"));
	}

	[Fact]
	public void TheColourPickerHoldsAColourAsHueSaturationAndBrightness()
	{
		// Worked: for (0, 0.5, 1) blue is the maximum and red the minimum, so hue is 60 × (4 + (0
		// − 0.5) / 1) = 210 degrees, stored as 210/360, and saturation is (1 − 0) / 1 = 1.
		HSBAColor azure = new HSBAColor(new Color(0f, 0.5f, 1f, 1f));
		Assert.Equal(210f / 360f, azure.hue, 4);
		Assert.Equal(1f, azure.saturation, 4);
		// The picker is built with null arguments and only its color property is used; each
		// colour, a half-transparent grey included, must come back within 1e-4 per channel.
		ColorPicker picker = new ColorPicker(null, null, null, null, null);
		foreach (Color c in new[] { new Color(0.2f, 0.6f, 0.4f, 1f), Color.red, new Color(0.5f, 0.5f, 0.5f, 0.5f) })
		{
			picker.color = c;
			Color back = picker.color;
			Assert.Equal(new[] { c.r, c.g, c.b, c.a }, new[] { back.r, back.g, back.b, back.a }, (x, y) => Mathf.Abs(x - y) < 1e-4f);
		}
	}

	[Fact]
	public void PartBundlesAreNamedBySetAndFileFeetAndHandsSharingTheLowerLimbs()
	{
		// Feet map to the lowerLegs bundle and hands to lowerArms, and a set name holding an
		// underscore, such as chestLauncher_game, is kept whole.
		Assert.Equal("scene_gypsy_head", RobotComposer.GetPartName(Set.gypsy, Part.head));
		Assert.Equal("scene_striker_lowerLegs", RobotComposer.GetPartName(Set.striker, Part.footLeft));
		Assert.Equal("scene_cherno_lowerArms", RobotComposer.GetPartName(Set.cherno, Part.handRight));
		Assert.Equal("scene_chestLauncher_game_chest", RobotComposer.GetPartName(Set.chestLauncher_game, Part.chest));
	}

	[Fact]
	public void TheInfoFrameShownAgainMidFadeStillHidesAndShownMidHideStays()
	{
		HubTests.Fresh();
		Program.Start(true, line => { });
		new Script("frames 150").Run();
		ItemInfoFrame info = GameObject.Find("Customizer").GetComponent<ItemInfoFrame>();
		Object grid = info;
		info.ShowInfo(new GridItem { nameKey = "a" }, grid);
		Host.Run(3);
		// b is shown three frames after a, during a's fade; hiding 30 frames later must still
		// leave the frame invisible after another 30.
		info.ShowInfo(new GridItem { nameKey = "b" }, grid);
		Host.Run(30);
		info.HideInfo(grid);
		Host.Run(30);
		Assert.False(info.visible);
		info.ShowInfo(new GridItem { nameKey = "a" }, grid);
		Host.Run(30);
		info.HideInfo(grid);
		Host.Run(3);
		// Here the show comes three frames into the hide, and the frame must end fully visible
		// with alpha 1.
		info.ShowInfo(new GridItem { nameKey = "b" }, grid);
		Host.Run(30);
		Assert.True(info.visible);
		Assert.Equal(1f, info.alpha);
	}
}
