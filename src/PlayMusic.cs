/*
 * Starts a music asset through Music after an optional delay, either blending it in or
 * cross-fading with what is playing, and fades all music out on Stop.
 */
using UnityEngine;
using System.Collections;

public class PlayMusic : MonoBehaviour {

	public enum Mode {
		CROSSFADE,
		BLEND
	}
	
	public Mode mode;
	public AudioAsset asset;
	public float delay;
	public float volume = 1f;
	public float fadeDuration = 1f;
	public bool autoPlay = true;
	
	public IEnumerator Start(){
		if(delay > 0)
			yield return new WaitForSeconds(delay);
		if(autoPlay)
			Play();
	}
	
	public void Play(){
		if(mode == Mode.BLEND){
			Music.FadeAsset(asset,volume,fadeDuration);
		} else if(mode == Mode.CROSSFADE){
			Music.CrossFadeMusic(asset,volume,fadeDuration);
		}
	}
	
	public void Stop(){
		Music.FadeOutAll(fadeDuration);
	}
	
}
