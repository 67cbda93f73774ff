/*
 * Plays voice-over lines and their subtitles in response to game events. OnEnable subscribes each
 * handler and finds the Subtitles component, and OnDisable removes the same subscriptions. Each
 * handler maps its event to a VoiceOverType and a delay, then calls StartVoiceOver, which runs a
 * coroutine. The coroutine waits until subtitles report finished, finds the first entry of that
 * type, waits the delay, plays the clip and shows the subtitle. The mission type stored by
 * OnInitializeMission decides which line plays on scene entry and whether a death line plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SLinq;
using System;

/// <summary>
/// Serializable so entries can be edited in the Inspector; pairs a voice-over type with its clip.
/// </summary>
[Serializable]
public class VoiceOverEntry
{
    public VoiceOverType voiceOverType;
    public AudioAsset audioAsset;
}

public class VoiceOverEvents : MonoBehaviour
{
    private const string VOICEOVER_SHEET_NAME = "Voice-commentary";

    public List<VoiceOverEntry> voiceOverEntries;
    public AudioPlayer player;

    /// <summary>
    /// Static, so every instance shares it and it keeps its value across scene loads; the first
    /// visit sets it.
    /// </summary>
    static bool beenInSimulatorRoom;
    /// <summary>
    /// Holds the enum's default value until OnInitializeMission sets it.
    /// </summary>
    Missions.MissionType currentMissionType;
    Subtitles subtitles;

    void OnEnable()
    {
        GameEvents.onInitializeMission.Subscribe(OnInitializeMission);
        GameEvents.onPlayerEnteredDoor.Subscribe(OnPlayerEnteredDoor);
        GameEvents.onEnteredSimulatorRoom.Subscribe(OnEnteredSimulatorRoom);
        GameEvents.onPlayerEnteredScene.Subscribe(OnEnteredScene);
        GameEvents.onOpenExitPortal.Subscribe(OnOpenExitPortal);
        GameEvents.onPlayerDied.Subscribe(OnPlayerDied);
        GameEvents.onMissionBuildingAttacked.Subscribe(OnMissionBuildingAttacked);
		GameEvents.onMissionBuildingDestroyed.Subscribe (OnMissionBuildingDestroyed);
        GameEvents.onPlayerExitScene.Subscribe(OnPlayerExitScene);
        GameEvents.onKaijuSpawned.Subscribe(OnKaijuSpawned);
        GameEvents.onRagdollSpawned.Subscribe(OnRagdollSpawned);
        GameEvents.onHelicopterUnderAttack.Subscribe(OnHelicopterUnderAttack);
        GameEvents.onSingleHelicopterDestroyed.Subscribe(OnSingleHelicopterDestroyed);
        GameEvents.onAllHelicoptersDestroyed.Subscribe(OnAllHelicoptersDestroyed);
        // DoStartVoiceOver waits for as long as this stays null.
        subtitles = GameObject.FindGameObjectWithTag("Subtitles").GetComponentInChildren<Subtitles>();
    }

    void OnDisable()
    {
        GameEvents.onInitializeMission.Unsubscribe(OnInitializeMission);
        GameEvents.onPlayerEnteredDoor.Unsubscribe(OnPlayerEnteredDoor);
        GameEvents.onEnteredSimulatorRoom.Unsubscribe(OnEnteredSimulatorRoom);
        GameEvents.onPlayerEnteredScene.Unsubscribe(OnEnteredScene);
        GameEvents.onOpenExitPortal.Unsubscribe(OnOpenExitPortal);
        GameEvents.onPlayerDied.Unsubscribe(OnPlayerDied);
        GameEvents.onMissionBuildingAttacked.Unsubscribe(OnMissionBuildingAttacked);
        GameEvents.onMissionBuildingDestroyed.Unsubscribe(OnMissionBuildingDestroyed);
        GameEvents.onPlayerExitScene.Unsubscribe(OnPlayerExitScene);
        GameEvents.onKaijuSpawned.Unsubscribe(OnKaijuSpawned);
        GameEvents.onRagdollSpawned.Unsubscribe(OnRagdollSpawned);
        GameEvents.onHelicopterUnderAttack.Unsubscribe(OnHelicopterUnderAttack);
        GameEvents.onSingleHelicopterDestroyed.Unsubscribe(OnSingleHelicopterDestroyed);
        GameEvents.onAllHelicoptersDestroyed.Unsubscribe(OnAllHelicoptersDestroyed);
    }

    void OnInitializeMission(Missions.MissionType missionType)
    {
        currentMissionType = missionType;
        StartVoiceOver(VoiceOverType.MISSION_READY);
    }

    void OnPlayerEnteredDoor()
    {
        StartVoiceOver(VoiceOverType.ENTERED_DOOR);
    }

    void OnEnteredSimulatorRoom()
    {
        if(beenInSimulatorRoom)
        {
            StartVoiceOver(VoiceOverType.ENTERED_SIMULATOR_ROOM_AGAIN);
        }
        else
        {
            StartVoiceOver(VoiceOverType.ENTERED_SIMULATOR_ROOM_FIRST);
            beenInSimulatorRoom = true;
        }
    }

    void OnEnteredScene()
    {
        // A mission without a case here plays no entry line; each listed mission waits 2 before
        // its line.
        switch(currentMissionType)
        {
            case Missions.MissionType.Mission1:
                StartVoiceOver(VoiceOverType.ENTERED_MISSION_1, 2f);
                break;
            case Missions.MissionType.Mission2:
                StartVoiceOver(VoiceOverType.ENTERED_MISSION_2, 2f);
                break;
            case Missions.MissionType.Mission3:
                StartVoiceOver(VoiceOverType.ENTERED_MISSION_3, 2f);
                break;
            case Missions.MissionType.Mission4:
                StartVoiceOver(VoiceOverType.ENTERED_MISSION_4, 2f);
                break;
            case Missions.MissionType.Mission5:
                StartVoiceOver(VoiceOverType.ENTERED_MISSION_5, 2f);
                break;
        }
    }

    void OnOpenExitPortal()
    {
        StartVoiceOver(VoiceOverType.OPEN_EXIT_PORTAL, 1.5f);
    }

    void OnPlayerDied()
    {
        // Mission5 plays no death line.
        if(currentMissionType != Missions.MissionType.Mission5)
        {
            StartVoiceOver(VoiceOverType.PLAYER_DIED, 1.5f);
        }
    }

    void OnMissionBuildingAttacked()
    {
        StartVoiceOver(VoiceOverType.MISSION_BUILDING_ATTACKED);
    }

    void OnMissionBuildingDestroyed()
    {
        StartVoiceOver(VoiceOverType.MISSION_BUILDING_DESTROYED);
    }

    void OnPlayerExitScene()
    {
        StartVoiceOver(VoiceOverType.ENTERED_RESULT_ROOM, 1.5f);
    }

    void OnKaijuSpawned()
    {
        StartVoiceOver(VoiceOverType.KAIJU_SPAWNED, 2f);
    }

    void OnRagdollSpawned()
    {
        StartVoiceOver(VoiceOverType.KAIJU_KILLED);
    }

    void OnHelicopterUnderAttack()
    {
        StartVoiceOver(VoiceOverType.HELICOPTER_UNDER_ATTACK);
    }

    void OnSingleHelicopterDestroyed()
    {
        StartVoiceOver(VoiceOverType.HELICOPTER_SINGLE_DESTROYED);
    }

    void OnAllHelicoptersDestroyed()
    {
        StartVoiceOver(VoiceOverType.HELICOPTER_ALL_DESTROYED);
    }

    /// <summary>
    /// The default delay is 0.5. Each call starts its own coroutine, so several can be waiting at
    /// once and may all pass the subtitle check in the same frame.
    /// </summary>
    Coroutine StartVoiceOver(VoiceOverType voiceOverType, float delay = 0.5f)
    {
        return StartCoroutine(DoStartVoiceOver(voiceOverType, delay));
    }

    IEnumerator DoStartVoiceOver(VoiceOverType voiceOverType, float delay)
    {
        // Lines start only after the subtitle component exists and reports finished.
        while (subtitles == null || !subtitles.finished)
        {
            yield return null;
        }

        // The first matching entry wins, so any later duplicates in the list are ignored.
        var entry = voiceOverEntries.Where(e => e.voiceOverType == voiceOverType).FirstOrDefault();

        if (entry != null)
        {
            Timer t = new Timer(delay);
            while (t) yield return null;

            // The audio plays before the subtitle call, so it plays even if the subtitle is
            // skipped.
            PlayAsset(entry.audioAsset);
            // The key is the enum name in lower case: MISSION_READY becomes mission_ready, looked
            // up in the Voice-commentary sheet.
            ShowSubtitle(entry.voiceOverType.ToString());
        }
        else
        {
            Debug.LogError("Entry for " + voiceOverType + " not found!");
        }
    }

    void ShowSubtitle(string key)
    {
        // Checked again because finished may have changed during the delay; if it is false, no
        // subtitle is shown.
        if (subtitles != null && subtitles.finished)
        {
            try
            {
                subtitles.ShowSubtitles(key.ToLower(), VOICEOVER_SHEET_NAME);
            }
            catch (Exception e)
            {
                // Exceptions from ShowSubtitles are logged as warnings rather than ending the
                // coroutine.
                Debug.LogWarning("Exception: " + e);
            }
        }
    }

    void PlayAsset(AudioAsset audioAsset)
    {
        // Null clips are skipped.
        if (audioAsset != null)
        {
            player.PlayAsset(audioAsset);
        }
    }
}
