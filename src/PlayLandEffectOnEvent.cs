/*
 * Plays the water effect and splash sound in listed missions when that system is set. Otherwise it
 * plays the land effect if one is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayLandEffectOnEvent : MonoBehaviour {

	public ParticleSystem sys;
	public ParticleSystem sysLand;

	public List<Missions.MissionType> waterFXIn = new List<Missions.MissionType>();
	
	public AudioAsset splashSound;

	public void Play()
	{
		if(waterFXIn.Contains(CurrentMission.missionType) && sys != null)
		{
			sys.Play();
			AudioPlayer.Blast(splashSound, transform.position);
			return;
		}
		
		if(sysLand != null)
			sysLand.Play();
	}
}
