/*
 * Plays its camera shots in order as a coroutine: each shot is hard-cut or crossfaded in through
 * the tagged CameraControl, held for its shot duration, and optionally framed by fade-from-black
 * and fade-to-black coroutines. Play registers with the CutsceneManager before starting, and both
 * finished playback and StopCutscene unregister. After the last shot the camera script is removed
 * by a crossfade or a hard cut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cutscene
/// 
/// Holds a list of Camera Shots. Handles playing them and
/// keeping track of current cutscene info
/// 
/// This class <b>only</b> handles the timing and ordering of camera shots.
/// </summary>
public class Cutscene: MonoBehaviour {

	public List<CameraShot> shots;
	public string cutsceneName;
	public bool CrossfadeOut;

	private int currentShot;
	private CutsceneManager _cutsceneManager;
	public float fadeOutTime = 0.2f;

	private CutsceneManager cutsceneManager{
		get {
			// Finds the manager by tag on first use and caches it.
			return _cutsceneManager = _cutsceneManager ?? Hierarchy.GetComponentWithTag<CutsceneManager>("CutsceneManager");
		}
	}

	public bool playing {get; private set;}
	
	public Coroutine Play(){
		cutsceneManager.AddCutscene(this);
		return StartCoroutine("PlayImpl");
	}

	public void StopCutscene(){
		StopCoroutine("PlayImpl");
		CameraControl cc = Hierarchy.GetComponentWithTag<CameraControl>("CameraControl");
		// Cuts to no script on the current shot's layer so an interrupted cutscene releases the
		// camera.
		cc.HardCut(null, shots[currentShot].layer);
		StopCoroutine("FadeInKaas");
		StopCoroutine("FadeOutKaas");
		cutsceneManager.RemoveCutscene(this);
		playing = false;
	}

	IEnumerator PlayImpl(){
		playing = true;
		CameraControl cameraControl = Hierarchy.GetComponentWithTag<CameraControl>("CameraControl");

		for(int i = 0; i < shots.Count; i++){
			currentShot = i;

			CameraScript script = shots[i].cameraScript;

			// Set camera position
			
			if(shots[i].cutType == CameraCutType.hardcut){
				if(shots[i].startOnBlack)
					StartCoroutine("FadeInKaas", shots[i]);
				// Waits for the cut to finish before the shot's hold time begins.
				yield return cameraControl.HardCut(script, shots[i].layer);
			}
			else {
				yield return cameraControl.CrossFade(script, shots[i].cutDuration, shots[i].layer, shots[i].easingType, true);
			}

			if(shots[i].endOnBlack)
				StartCoroutine("FadeOutKaas", shots[i]);
			
			// Any end-on-black fade runs alongside this hold.
			yield return new WaitForSeconds(shots[i].shotDuration);

			if(i == shots.Count - 1){
				if(CrossfadeOut)
					cameraControl.CrossFade(null, fadeOutTime, shots[i].layer, EasingType.none, true); // remove script at end of cam
				else
					cameraControl.HardCut(null, shots[i].layer);
			}
			
		}
		playing = false;
		cutsceneManager.RemoveCutscene(this);
	}

	IEnumerator FadeInKaas(CameraShot shot){
		float blackTime = shot.blackTimeStart;
		float fadeTime = shot.fadeTimeStart;
		FaderOnGUI.Maxxed();

		yield return new WaitForSeconds(blackTime);
		FaderOnGUI.FadeIn(fadeTime);
	}

	IEnumerator FadeOutKaas(CameraShot shot){
		float blackTime = shot.blackTimeEnd;
		float fadeTime = shot.fadeTimeEnd;
		float shotDuration = shot.shotDuration;

		// Starts fading so black is reached blackTime before the shot ends, e.g. 5 s shot, 1 s
		// black, 0.5 s fade waits 3.5 s.
		float waitTime = shotDuration - blackTime - fadeTime;
		
		Timer t = new Timer(waitTime);
		while(t) yield return null;
		FaderOnGUI.FadeOut(fadeTime);
		t = new Timer(fadeTime);
		while(t) yield return null;
		FaderOnGUI.Maxxed();
	}
}
