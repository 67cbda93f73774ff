/*
 * Reads a cinematic game speed from a settings file at start and registers it as a time modifier
 * while cutscenes run, removing it when they end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Set timescale for cutscene.
/// </summary>
public class SetTimescaleForCutscene : MonoBehaviour {
	
	private float cutsceneTimescale = 1f;
	
	IEnumerator Start () {
		SimpleConfigReader configReader = new SimpleConfigReader("settings.json.txt");
		// Start runs as a coroutine so reading waits for the file without blocking.
		yield return configReader.WaitForData();
		
		SimpleConfigReader.Data data = configReader.data;
		
		// The field stays at 1 until the file data has been read.
		cutsceneTimescale = data.Read("game_speed_cinematics", 1.0f);
	}

	void OnEnable() {
		GameEvents.onCutsceneStarted.Subscribe(OnCutsceneStarted);
		GameEvents.onCutsceneEnded.Subscribe(OnCutsceneEnded);
	}

	void OnCutsceneStarted(MonoBehaviour caller){
		// The modifier is keyed by this component, so the end handler removes exactly this entry.
		TimeManager.AddTimeModifier(this, cutsceneTimescale);
	}
	
	void OnCutsceneEnded(MonoBehaviour caller){
		TimeManager.RemoveTimeModifier(this);
	}

	void OnDisable() {
		GameEvents.onCutsceneStarted.Unsubscribe(OnCutsceneStarted);
		GameEvents.onCutsceneEnded.Unsubscribe(OnCutsceneEnded);
	}
}
