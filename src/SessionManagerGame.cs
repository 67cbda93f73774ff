/*
 * Adds game progress to the login session. Loading after login first reads the user's unlocked
 * missions into DoorUnlocks, then loads designs with the base LoadDesigns. While logged in it
 * uploads DoorUnlocks data when the exit portal opens and the score when the player leaves a
 * scene, unless a cheat was used. The game-event subscriptions are added on the loggedIn event and
 * removed on loggedOut or destruction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// this is the game specific session manager
/// </summary>
public class SessionManagerGame : SessionManager
{
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    void OnEnable()
    {
        // loggedIn fires in OnLogin before LoadUserData, so the game-event handlers are attached
        // before loading starts.
        loggedIn.Subscribe(OnGameLoggedIn);
        loggedOut.Subscribe(OnGameLoggedOut);
    }

    void OnDisable()
    {
        loggedIn.Unsubscribe(OnGameLoggedIn);
        loggedOut.Unsubscribe(OnGameLoggedOut);
    }

    void OnDestroy()
    {
        base.OnDestroy();
        // Detaching the game-event handlers here as well leaves GameEvents without handlers of a
        // destroyed object even if no logout happened.
        OnGameLoggedOut();
    }

    void OnGameLoggedIn()
    {
        GameEvents.onPlayerExitScene.Subscribe(OnPlayerExitScene);

        GameEvents.onOpenExitPortal.Subscribe(OnOpenExitPortal);
    }

    void OnGameLoggedOut()
    {
        GameEvents.onPlayerExitScene.Unsubscribe(OnPlayerExitScene);

        GameEvents.onOpenExitPortal.Unsubscribe(OnOpenExitPortal);
    }


    private void OnOpenExitPortal()
    {
        // Handlers stay subscribed while this component is disabled or inactive, so this check
        // skips the upload then.
        if (!isActiveAndEnabled) return;
        StartCoroutine("UploadDoorUnlocks");
    }

    /// <summary>
    /// subscribed to GameEvents.onPlayerExitScene
    /// </summary>
    private void OnPlayerExitScene()
    {
        if (!isActiveAndEnabled) return;
        StartCoroutine("UploadScore");
    }

    /// <summary>
    /// Unlike the base, this does not set LOGGED_IN_LOADING, so status stays LOGGED_IN until
    /// LoadDesigns ends; outside the editor Login therefore waits through both loads, and
    /// loadingProgress reads 0 meanwhile.
    /// </summary>
    protected override Coroutine LoadUserData()
    {
        return StartCoroutine("DoLoadUserData");
    }

    IEnumerator DoLoadUserData()
    {
        yield return StartCoroutine("LoadProfile");

        yield return StartCoroutine("LoadDesigns");
        //custom user jaegers		
    }

    IEnumerator LoadProfile()
    {
        object response;
        if (Application.isEditor)
        {
            // The unlocked value is itself a JSON string; here "[1,2]" is decoded again below and
            // marks Mission1 and Mission2 finished.
            response = JSON.JsonDecode("{\"unlocked\": \"[1,2]\"}");
        }
        else
        {
            string url = string.Format("{0}index.php?module=user", Web.baseUrl);
            WWW www = Web.Call(url);
            yield return www;

            response = Web.ParseRequest(www);
        }
        try
        {
            Exception error = null;
            Hashtable ht = (Hashtable)response;

            string str = ht["unlocked"].ToString();
            ArrayList list = (ArrayList)JSON.JsonDecode(str);
            foreach (object o in list)
            {
                // Each entry is parsed on its own so one bad value does not stop the rest; only
                // the last exception is kept and logged once after the loop.
                try
                {
                    int i = int.Parse(o.ToString());
                    switch (i)
                    {
                        case 1:
                            DoorUnlocks.SetMissionFinished(Missions.MissionType.Mission1);
                            break;
                        case 2:
                            DoorUnlocks.SetMissionFinished(Missions.MissionType.Mission2);
                            break;
                        case 3:
                            DoorUnlocks.SetMissionFinished(Missions.MissionType.Mission3);
                            break;
                        case 4:
                            DoorUnlocks.SetMissionFinished(Missions.MissionType.Mission4);
                            break;
                        case 5:
                            DoorUnlocks.SetMissionFinished(Missions.MissionType.Mission5);
                            break;
                        // Numbers outside 1 to 5 are logged here but not counted as errors.
                        default:
                            Debug.LogError("Unknown mission unlock int found: " + i);
                            break;
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            }

            if (error != null)
            {
                Debug.LogError(string.Format("[SESSIONMANAGERGAME] One or more invalid achievement progress values detected.\n{0}\n{1}", error, Web.lastParsedText));
            }
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("[SESSIONMANAGERGAME] Invalid format \n{0}\n{1}", e, Web.lastParsedText));
        }
    }

    private IEnumerator UploadDoorUnlocks()
    {
        string url = string.Format("{0}index.php?module=user", Web.baseUrl);
        WWW www = Web.Call(url, DoorUnlocks.ToSaveData());
        yield return www;
        object response = Web.ParseRequest(www);
        // Only the exact string RESPONSE_FAIL counts as failure; any other parse result is logged
        // as success.
        if (response as string == "RESPONSE_FAIL")
        {
            Debug.LogError("[SESSIONMANAGERGAME] Unable to upload doorunlocks");
        }
        else
        {
            Debug.Log("[SESSIONMANAGERGAME] Upload progress for doorunlocks");
        }
    }

    private IEnumerator UploadScore()
    {
        // Nothing is uploaded once a cheat has been used.
        if (!Cheats.usedCheat)
        {
            Scoring scoring = GameObject.FindGameObjectWithTag("Scoring").GetComponentInChildren<Scoring>();
            if (scoring == null)
            {
                Debug.LogError("Scoring not found!");
                yield break;
            }

            string url = string.Format("{0}index.php?module=game", Web.baseUrl);
            WWW www = Web.Call(url, scoring.ToSaveData());
            yield return www;
            object response = Web.ParseRequest(www);
            if (response as string == "RESPONSE_FAIL")
            {
                Debug.LogError("[SESSIONMANAGERGAME] Unable to upload score");
            }
            else
            {
                Debug.Log("[SESSIONMANAGERGAME] Upload score");
            }
        }
    }
}
