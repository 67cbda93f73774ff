/*
 * Plays an ambient audio asset when the player enters the scene and fades its player to zero
 * volume over 0.3 on exit, listening only while enabled.
 */
using UnityEngine;

public class PlayAmbient : MonoBehaviour {
	
	public AudioPlayer audioPlayer;
	public AudioAsset audioAsset;
	
	private void OnEnable(){
		GameEvents.onPlayerEnteredScene.Subscribe( OnPlayerEnteredScene );
		GameEvents.onPlayerExitScene.Subscribe( OnPlayerExitScene );
	}
	
	private void OnDisable(){
		GameEvents.onPlayerEnteredScene.Unsubscribe( OnPlayerEnteredScene );
		GameEvents.onPlayerExitScene.Unsubscribe( OnPlayerExitScene );
	}
	
	private void OnPlayerEnteredScene(){
		audioPlayer.PlayAsset(audioAsset);
	}
	
	private void OnPlayerExitScene(){
		audioPlayer.FadeVolume(0f,0.3f);
	}
	
}
