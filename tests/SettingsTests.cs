/*
 * Exercises the pause menu, the sound button, voice-over subtitles, the SRT block parser and the
 * damage cheats. Each test drives the game through scripted keys, clicks and frames, then asserts
 * on the time scale, quality settings, audio volumes, drawn text or returned values. The tests
 * share global state such as Time.timeScale, the static cheat flags and the finished-mission
 * table, so the cheat test resets these in a finally block to keep later tests independent of it.
 */
using System;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	// The hangar loaded as the level reloader loads it: it brings the shared menu scene with it.
	static void Hangar()
	{
		HubTests.Start("Shatterdome");
		// The forty frames give the level and its menu scene time to settle before a test sends
		// any input.
		new Script("frames 40").Run();
	}

	[Fact]
	public void ThePauseKeyHoldsTimeUntilContinueAndQuittingToTheHangarLetsItRunAgain()
	{
		Hangar();
		new Script("key P").Run();
		// Pausing stops game time outright, so a test can check the pause by reading
		// Time.timeScale alone.
		Assert.Equal(0f, Time.timeScale);
		new Script("click CONTINUE").Run();
		Assert.Equal(1f, Time.timeScale);
		// While the game is paused this way, the quality level reads 1 and the global shader LOD
		// reads 301; after quitting to the hangar the quality level is back at 0.
		new Script("key Escape", "key O").Run();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(301, Shader.globalMaximumLOD);
		// The three frames after the click let the hangar reload before the test checks the level
		// name, the running clock and the absence of the PAUSED label.
		new Script("key O", "click TO THE HANGAR", "frames 3").Run();
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Shatterdome", Application.loadedLevelName);
		Assert.DoesNotContain(Host.drawn, c => c.text == "PAUSED");
	}

	[Fact]
	public void TheSoundButtonMutesTheMusicAndTheEffectsAndTurnsThemBackOn()
	{
		HubTests.IntoSimulatorRoom();
		// Only the music player is given the MUSIC channel and the effects player keeps its
		// default one, so one click is checked against both kinds of player.
		AudioPlayer music = new GameObject("Music").AddComponent<AudioPlayer>(), effects = new GameObject("Effects").AddComponent<AudioPlayer>();
		music.channel = Channel.Identifier.MUSIC;
		// The cursor sits at 1145,30 over the sound button. One left click with a frame sets the
		// audio mode to off and both volumes to 0, and a second click brings both back to 1.
		new Script("mouse 1145 30", "key Mouse0", "frames 1").Run();
		Assert.Equal(AudioSettings.AudioMode.off, AudioSettings.audioMode);
		Assert.Equal(0f, music.audio.volume);
		Assert.Equal(0f, effects.audio.volume);
		new Script("key Mouse0", "frames 1").Run();
		Assert.Equal(1f, music.audio.volume);
		Assert.Equal(1f, effects.audio.volume);
	}

	[Fact]
	public void AVoiceOversSubtitleLinesComeAndGoAtTheirFilesTimes()
	{
		Hangar();
		Subtitles subtitles = Hierarchy.GetComponentWithTag<Subtitles>("Subtitles");
		// Waits up to 200 frames for any subtitles that play with the level to end, so the door
		// event starts from a quiet state.
		for (int i = 0; i < 200 && !subtitles.finished; i++)
			Host.Step();
		float start = Time.realtimeSinceStartup;
		// Steps frames, up to 400 of them, until the line's drawn state equals shown, and returns
		// the seconds since start. The 0.1 s windows below absorb frame granularity.
		float At(string line, bool shown)
		{
			for (int i = 0; i < 400 && Host.drawn.Exists(c => c.text == line) != shown; i++)
				Host.Step();
			return Time.realtimeSinceStartup - start;
		}
		GameEvents.OnPlayerEnteredDoor();
		// Half a second's delay, then the file's lines: 0 to 2.5 s and 3 to 5.5 s.
		Assert.InRange(At("The simulator room is ready, pilot.", true), 0.5f, 0.6f);
		Assert.InRange(At("The simulator room is ready, pilot.", false), 3f, 3.1f);
		Assert.InRange(At("Step through when you are set.", true), 3.5f, 3.6f);
		Assert.InRange(At("Step through when you are set.", false), 6f, 6.1f);
		// Once the last line ends, the component reports that nothing is showing.
		Assert.False(subtitles.showing);
	}

	[Fact]
	public void SrtBlocksReadTheirTimesLinesAndPlaceAndAMalformedBlockThrows()
	{
		// The first block uses CRLF endings and a placement tail, and the second uses bare LF and
		// no placement. The second argument caps the text lines per block, as the three-line case
		// below shows.
		SRTParser parser = new SRTParser("1\r\n00:01:02,500 --> 00:01:04,000 X1:10 X2:110 Y1:20 Y2:60\r\nfirst\r\nsecond\r\n\r\n2\n00:00:05,000 --> 00:00:06,000\nlast", 2);
		SubBlock a = parser.NextBlock(), b = parser.NextBlock();
		// 00:01:02,500 is 62 s plus 500 ms, or 62.5 s. The end, 00:01:04,000, is 64 s, which gives
		// a duration of 1.5 s.
		Assert.Equal(62.5f, a.startTime);
		Assert.Equal(1.5f, a.duration);
		Assert.Equal("first\nsecond", a.text);
		// X1:10 X2:110 Y1:20 Y2:60 becomes a Rect at 10,20 with a width of 110-10=100 and a height
		// of 60-20=40.
		Assert.Equal(new Rect(10, 20, 100, 40), a.location);
		Assert.Equal("last", b.text);
		Assert.Null(b.location);
		Assert.Null(parser.NextBlock());

		// Each malformed input throws on its first block: an arrow with one dash, an end time
		// before the start time, three text lines where at most two are allowed, and a block with
		// no text line.
		Assert.ThrowsAny<Exception>(() => new SRTParser("1\n00:00:01,000 -> 00:00:02,000\ntext\n", 4).NextBlock());
		Assert.ThrowsAny<Exception>(() => new SRTParser("1\n00:00:02,000 --> 00:00:01,000\ntext\n", 4).NextBlock());
		Assert.ThrowsAny<Exception>(() => new SRTParser("1\n00:00:01,000 --> 00:00:02,000\none\ntwo\nthree\n", 2).NextBlock());
		Assert.ThrowsAny<Exception>(() => new SRTParser("1\n00:00:01,000 --> 00:00:02,000\n\n2\n00:00:03,000 --> 00:00:04,000\ntext\n", 4).NextBlock());
	}

	[Fact]
	public void CheatsScaleOrReplaceTheDamageAHitboxTakes()
	{
		GameObject go = new GameObject("Hitbox");
		CheatDamageModifier cheat = go.AddComponent<CheatDamageModifier>();
		cheat.lessDamageMultiplier = 0.5f;
		cheat.hardcoreMultiplier = 3f;
		DamageCollider hitbox = go.AddComponent<DamageCollider>();
		hitbox.modifiers = new DamageModifier[] { cheat };
		float Hit() => hitbox.TakeDamage(new DamageInfo { amount = 10f }).amount;
		try
		{
			Cheats.ActivateCheat("LessDamage");
			Cheats.ActivateCheat("HardcoreMode");
			// With both multipliers active, a 10-point hit comes out as 10 × 0.5 × 3 = 15.
			Assert.Equal(15f, Hit());
			Cheats.ActivateCheat("GodMode");
			// God mode overrides both multipliers, and the same 10-point hit returns 1.
			Assert.Equal(1f, Hit());
			Assert.True(Cheats.usedCheat);
		}
		finally
		{
			// The cheat flags and the mission table are static, so they are cleared even when an
			// assert fails, or later tests would start with cheats on.
			Cheats.lessDamage = Cheats.hardcoreMode = Cheats.godMode = Cheats.usedCheat = false;
			foreach (Missions.MissionType m in Enum.GetValues(typeof(Missions.MissionType)))
				DoorUnlocks.finishedMissions[m] = false;
		}
	}
}
