/*
 * Forwards gameplay notifications from GameEvents to the GA_CustomTrackingGame component on the
 * "GA_SystemTracker" object. Start waits one frame, finds that tracker, and subscribes six
 * handlers. Each handler calls the tracker method of the same name, or logs
 * ERROR_TRACKER_NOT_FOUND if no tracker was found. OnDisable removes the six handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GA_CustomTrackingGameEvents : MonoBehaviour
{
	private const string ERROR_TRACKER_NOT_FOUND = "[GA_CUSTOMTRACKINGGAMEEVENTS] customTrackingGame not found";
    private GA_CustomTrackingGame customTrackingGame;
	public string timeCreated;

	#region mono

	private IEnumerator Start()
	{
		// Waits one frame before the lookup and subscriptions, so events raised during the first
		// frame reach no handler here.
		yield return null;

		GameObject go = GameObject.Find("GA_SystemTracker");
		// If the object exists but has no GA_CustomTrackingGame component, customTrackingGame
		// stays null and every handler below only logs the error.
		customTrackingGame = go.GetComponent<GA_CustomTrackingGame>();

		timeCreated = ToString() + Time.time;

		GameEvents.onEnteredSimulatorRoom.Subscribe(OnEnteredSimulatorRoom);
		GameEvents.onInitializeMission.Subscribe(OnInitializeMission);
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
        GameEvents.onPlayerDied.Subscribe(OnPlayerDied);
		GameEvents.onOpenExitPortal.Subscribe(OnOpenExitPortal);
		GameEvents.onPlayerExitScene.Subscribe(OnPlayerExitScene);
	}

	/// <summary>
	/// Removes each handler that Start added, in the same order.
	/// </summary>
	private void OnDisable()
	{
		GameEvents.onEnteredSimulatorRoom.Unsubscribe(OnEnteredSimulatorRoom);
		GameEvents.onInitializeMission.Unsubscribe(OnInitializeMission);
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
		GameEvents.onPlayerDied.Unsubscribe(OnPlayerDied);
		GameEvents.onOpenExitPortal.Unsubscribe(OnOpenExitPortal);
		GameEvents.onPlayerExitScene.Unsubscribe(OnPlayerExitScene);
	}

	#endregion

    #region

	/// <summary>
	/// Every handler follows the same pattern: forward to the tracker if one was found, otherwise
	/// log the error.
	/// </summary>
	private void OnEnteredSimulatorRoom()
	{
		if(customTrackingGame != null)
		{
			customTrackingGame.OnEnteredSimulatorRoom();
		}
		else
		{
			Debug.LogError(ERROR_TRACKER_NOT_FOUND);
		}
	}
	private void OnInitializeMission(Missions.MissionType missionType)
	{
		if (customTrackingGame != null)
		{
			customTrackingGame.OnInitializeMission(missionType);
		}
		else
		{
			Debug.LogError(ERROR_TRACKER_NOT_FOUND);
		}
	}

	private void OnPlayerEnteredScene()
	{
		if (customTrackingGame != null)
		{
			customTrackingGame.OnPlayerEnteredScene();
		}
		else
		{
			Debug.LogError(ERROR_TRACKER_NOT_FOUND);
		}
	}

	private void OnPlayerDied()
	{
		if (customTrackingGame != null)
		{
			customTrackingGame.OnPlayerDied();
		}
		else
		{
			Debug.LogError(ERROR_TRACKER_NOT_FOUND);
		}
	}

	private void OnOpenExitPortal()
	{
		if (customTrackingGame != null)
		{
			customTrackingGame.OnOpenExitPortal();
		}
		else
		{
			Debug.LogError(ERROR_TRACKER_NOT_FOUND);
		}
	}

	private void OnPlayerExitScene()
	{
		if (customTrackingGame != null)
		{
			customTrackingGame.OnPlayerExitScene();
		}
		else
		{
			Debug.LogError(ERROR_TRACKER_NOT_FOUND);
		}
	}

	#endregion
}
