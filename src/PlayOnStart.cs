/*
 * Plays one audio asset on the required AudioPlayer when the scene starts.
 */
using UnityEngine;

[RequireComponent(typeof(AudioPlayer))]
public class PlayOnStart : MonoBehaviour {
	
	public AudioAsset asset;
	
	private void Start(){
		GetComponent<AudioPlayer>().PlayAsset(asset);
	}
	
}
