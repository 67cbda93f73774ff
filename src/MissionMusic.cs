/*
 * Only the mission named by the mission field plays music. onInitializeMission sets the run flag
 * when the types match. Entering the scene then cross-fades the music in, and exiting clears it
 * with a one-second fade of all music.
 */
using UnityEngine;

/// <summary>
/// Play's the specified music on a per level basis
/// </summary>
public class MissionMusic : MonoBehaviour
{
	public AudioAsset music;
	public Missions.MissionType mission;

	bool run;

	void OnEnable()
	{
		GameEvents.onInitializeMission.Subscribe(OnInitializeMission);
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
		GameEvents.onPlayerExitScene.Subscribe(OnPlayerExitScene);
		// A player death fades the music out the same way as leaving the scene.
		GameEvents.onPlayerDied.Subscribe(OnPlayerExitScene);
	}
	
	void OnDisable()
	{
		run = false;
		GameEvents.onInitializeMission.Unsubscribe(OnInitializeMission);
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
		GameEvents.onPlayerExitScene.Unsubscribe(OnPlayerExitScene);
		GameEvents.onPlayerDied.Unsubscribe(OnPlayerExitScene);
	}

	void OnInitializeMission(Missions.MissionType mt)
	{
		run = (mt == mission);
	}

	void OnPlayerEnteredScene()
	{
		if (run)
			Music.CrossFadeMusic(music, 1.0f, 0.0f);
	}

	void OnPlayerExitScene()
	{
		if (run)
			Music.FadeOutAll(1.0f);
	}
}
