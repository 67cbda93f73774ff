/*
 * Plays monster sounds, each picked at random from an inspector-assigned set, on per-purpose
 * AudioPlayers. Footsteps rotate through several players and use a sound set that is chosen
 * whenever the player enters a scene. The remaining On* methods map one action to one set, and
 * every clip goes through PlayAssets.
 */
using UnityEngine;
using SLinq;

public class KaijuSounds : MonoBehaviour 
{
    public AudioPlayer[] footstepPlayers;
    public AudioPlayer tauntPlayer;
    public AudioPlayer hurtPlayer;
    public AudioPlayer meleePlayer;
    public AudioPlayer specialMovePlayer;

    public AudioAsset[] footStepSounds;
    public AudioAsset[] footStepSoundsWater;
    public AudioAsset[] tauntSounds;
    public AudioAsset[] breathSounds;
    public AudioAsset[] hurtSounds;
    public AudioAsset[] meleeSounds;
    public AudioAsset[] specialMoveElectricCharge;
    public AudioAsset[] specialMoveElectricDischarge;
    public AudioAsset[] specialMoveSpitStart;
    public AudioAsset[] specialMoveSpitGoo;
    /// <summary>
    /// Index of the footstep player to use next; it cycles through footstepPlayers.
    /// </summary>
    int footstepIndex;

    /// <summary>
    /// Footstep set in use, footStepSounds until a scene entry picks otherwise.
    /// </summary>
    AudioAsset[] currentSoundSet;

    void Start()
    {
        GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
        currentSoundSet = footStepSounds;
    }

    void OnPlayerEnteredScene(RobotHandle robotHandle, BundleLoader.BundleHandle bundleHandle)
    {
        Debug.Log("Switch soundset Kaiju: " + CurrentMission.missionType);

        // Mission1 and Mission4 use the water footstep set, and any other mission uses the normal
        // set.
        switch(CurrentMission.missionType)
        {
            case Missions.MissionType.Mission1:
            case Missions.MissionType.Mission4:
                currentSoundSet = footStepSoundsWater;
                break;
               
            default:
                currentSoundSet = footStepSounds;
                break;

        }
    }

    void OnBreath()
    {
        // Breath clips share tauntPlayer with taunts.
        PlayAssets(breathSounds, tauntPlayer);
    }

    void OnFootstep()
    {
        PlayAssets(currentSoundSet, footstepPlayers[footstepIndex]);
        // Round-robin: with 3 players the index goes 0, 1, 2, 0. footstepPlayers must hold at
        // least one entry.
        footstepIndex = (footstepIndex + 1) % footstepPlayers.Length;
    }

    void OnTaunt()
    {
        // Plays only when Random.value exceeds 0.75, which is about a quarter of the calls.
        if(Random.value > 0.75f)
        {
            PlayAssets(tauntSounds, tauntPlayer);
        }
    }

    void OnHurt()
    {
        PlayAssets(hurtSounds, hurtPlayer);
    }

    void OnSwoosh()
    {
        PlayAssets(meleeSounds, meleePlayer);
    }

    void OnCharge()
    {
        PlayAssets(specialMoveElectricCharge, specialMovePlayer);
    }

    void OnDischarge()
    {
        PlayAssets(specialMoveElectricDischarge, specialMovePlayer);
    }

    void OnSpitStart()
    {
        PlayAssets(specialMoveSpitStart, specialMovePlayer);
    }

    void OnSpitGoo()
    {
        PlayAssets(specialMoveSpitGoo, specialMovePlayer);
    }

    void PlayAssets(AudioAsset[] sounds, AudioPlayer player)
    {
        if (player != null && sounds.Length > 0)
        {
            player.PlayAsset(sounds.Random());
        }
    }
}
