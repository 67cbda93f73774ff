/*
 * Covers start-up: the splash screen leading to the hub, the partner logo's confirmation dialog,
 * the progress reported by LevelInitialization, Translator and Localization lookups, and the
 * Master2D layout lookup. Step is a hand-driven Initializer whose completion and progress the test
 * sets directly, so averaging can be checked frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Its coroutine yields every frame until done is set, and until then it reports at as its
	/// progress.
	/// </summary>
	class Step : Initializer
	{
		public bool done;
		public float at;

		public override IEnumerator Initialize()
		{
			while (!done)
				yield return null;
		}

		public override bool finished => done;
		public override float progress => done ? 1f : at;
	}

	[Fact]
	public void PlayOnTheMainMenuLoadsTheHub()
	{
		HubTests.Fresh();
		Program.Start(false, line => { });
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		// PLAY_GAME on the splash screen lands in the MainMenu scene, where the main menu object
		// is gone and the hub interface exists.
		new Script("click PLAY_GAME", "frames 40").Run();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType(typeof(MainMenu)));
		Assert.NotNull(Object.FindObjectOfType(typeof(ShatterdomeInterface)));
	}

	[Fact]
	public void ThePartnerLogoAsksBeforeOpeningItsPageInsteadOfPlaying()
	{
		HubTests.Fresh();
		List<string> lines = new List<string>();
		Program.Start(false, lines.Add);
		new Script("click qualcomm_logo", "frames 2").Run();
		Assert.Contains(Host.drawn, c => c.text == "NO");
		// NO closes the dialog. YES opens the page, which shows up as an OpenURL line in the
		// captured output, and the main menu stays in place.
		new Script("click NO", "frames 40").Run();
		Assert.DoesNotContain(Host.drawn, c => c.text == "NO");
		new Script("click qualcomm_logo", "click YES", "frames 40").Run();
		Assert.Contains(lines, l => l.Contains("OpenURL http"));
		Assert.NotNull(Object.FindObjectOfType(typeof(MainMenu)));
	}

	[Fact]
	public void LevelInitializationCountsEachStepAsAnEqualShareOnceAFrameHasPassed()
	{
		Host.Reset();
		GameObject go = new GameObject("Init");
		// The object stays inactive while the steps are attached and the list is assigned, so
		// LevelInitialization starts only once initializers is set.
		go.SetActive(false);
		Step a = go.AddComponent<Step>(), b = go.AddComponent<Step>();
		LevelInitialization init = go.AddComponent<LevelInitialization>();
		init.initializers = new List<Initializer> { a, b };
		go.SetActive(true);
		a.at = 0.5f;
		Host.Step();
		// Each of the two steps weighs half: a at 0.5 and b at 0 give 0.5/2 = 0.25.
		Assert.Equal(0.25f, init.progress);
		a.done = true;
		b.at = 0.5f;
		Host.Run(3);
		// A finished step counts as 1, so a done and b at 0.5 give (1+0.5)/2 = 0.75.
		Assert.Equal(0.75f, init.progress);
		b.done = true;
		Host.Run(3);
		Assert.Equal(1f, init.progress);
	}

	[Fact]
	public void TranslatorIgnoresCaseFillsPlaceholdersAndMarksWhatItLacks()
	{
		Translator t = new Translator("{\"sheet\": {\"Pose\": \"Pose <<1>> of <<2>>\"}}", "test");
		// The lookup ignores case, so POSE finds Pose, and <<1>> and <<2>> take the extra
		// arguments in order.
		Assert.Equal("Pose 2 of 3", t.Translate("POSE", "2", "3"));
		// A missing key comes back lower-cased with a double-underscore prefix instead of
		// throwing.
		Assert.Equal("__nothing", t.Translate("Nothing"));
		// JSON without a sheet key fails to construct.
		Assert.Throws<System.Exception>(() => new Translator("{\"rows\": {}}", "broken"));
		HubTests.Fresh();
		Host.Reset();
		Localization localization = new GameObject("Localization").AddComponent<Localization>();
		Assert.Equal("__play_game", Localization.TranslateSheet("NoSuchSheet", "play_game"));
		// A sheet that the index lacks leaves the others to load.
		localization.sheetIdentifiers = new[] { "Missing", "Game" };
		localization.StartCoroutine("RetreiveTranslator");
		Host.Run(20);
		Assert.Equal("Play game", Localization.Translate("play_game"));
	}

	[Fact]
	public void Master2DFindsLaidOutIdentifiersAndThrowsForOthers()
	{
		Program.Start(false, line => { });
		Assert.Equal(new Rect(540f, 460f, 200f, 60f), Master2D.Rectangle("PLAY_GAME"));
		Assert.Equal("GUI Element 'NOT_THERE' not found", Assert.Throws<System.Exception>(() => Master2D.Rectangle("NOT_THERE")).Message);
	}
}
