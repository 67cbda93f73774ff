/*
 * Turns left and right footstep calls into a pulse camera shake scaled by a power value plus a
 * footstep sound at that volume. Sounds are picked at random from the current set and rotate
 * through the footstep players, and the set switches to water sounds for some missions when the
 * player enters the scene. The mission type is stored when a mission initializes, so that event
 * must come before the player enters for the switch to use it.
 */
using UnityEngine;
using SLinq;

public class FootStepShaker : MonoBehaviour {

	public AudioAsset[] footStepSounds;
	public AudioAsset[] footStepSoundsWater;

	public AudioPlayer[] footstepPlayers;
	public AdditiveShakeCam shakeCam;
	public ShakeSettings settings;
	public float maxAngleRight;
	public float maxAngleLeft;
	public float sprintModifier = 2.0f;

	float xMagnitude;
	float yMagnitude;
	float aMagnitude;
	
	int footstepIndex = 0;

	AudioAsset[] currentSoundSet;

	void Start(){
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
		GameEvents.onInitializeMission.Subscribe(OnInitializeMission);
		
		currentSoundSet = footStepSounds;
	}

	public void StopShake() {
		shakeCam.Reset();
	}

	public void LeftShake() {
		LeftShake(1f);
	}

	public void RightShake() {
		RightShake(1f);
	}

	public void LeftShake(float power)
	{
		Shake(maxAngleLeft, power);
		PlayFootstepAudio(power);
	}

	public void RightShake(float power)
	{
		Shake(maxAngleRight, power);
		PlayFootstepAudio(power);
	}

	void PlayFootstepAudio(float volume){
		// No sound plays while no set is assigned.
		if (currentSoundSet == null) return;
		
		PlayAssets(currentSoundSet, footstepPlayers[footstepIndex], volume);
		// Round robin over players: with three, the index runs 0, 1, 2, 0.
		footstepIndex = (footstepIndex + 1) % footstepPlayers.Length;
	}

	void PlayAssets(AudioAsset[] sounds, AudioPlayer player, float volume){
		// An empty set plays nothing but still advances the player index.
		if(sounds.Length > 0){
			player.PlayAsset(sounds.Random(), volume);
		}
	}
	
	void Shake(float angle, float power)
	{
		// Power scales the angle, e.g. maxAngleLeft 4 at power 0.5 gives a limit of 2.
		settings.angleSettings.maxAngle = angle * power;
		settings.xAxisSettings.magnitude = power;
		settings.yAxisSettings.magnitude = power;
		shakeCam.DoPulseShake(settings);
	}
	
	void OnPlayerEnteredScene(RobotHandle robotHandle, BundleLoader.BundleHandle bundleHandle){
		Debug.Log("Switch soundset: " + CurrentMission.missionType);
		switch (CurrentMission.missionType) {
		case Missions.MissionType.Mission1:
		case Missions.MissionType.Mission4:
			currentSoundSet = footStepSoundsWater;
			break;
		// Mission5 uses the default land set.
		case Missions.MissionType.Mission5:
		default:
			currentSoundSet = footStepSounds;
			break;
		}
	}
	
	void OnInitializeMission(Missions.MissionType missionType){
		CurrentMission.missionType = missionType;
		Debug.Log("Missiontype changed: " + missionType);
	}
}
