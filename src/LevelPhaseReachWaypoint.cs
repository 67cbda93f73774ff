/*
 * Asks the player to reach a waypoint. On activation it requests a HUD alpha mode, shows three
 * notifications in sequence, and activates the waypoint with a minimap marker at its position. The
 * phase completes once the waypoint reports triggered, destroying the marker first. Deactivation
 * kills the current message and stops the notification sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelPhaseReachWaypoint : LevelPhase
{
	private GameHUDAlphaManager _hudAlphaManager;
	protected GameHUDAlphaManager hudAlphaManager
	{
		get
		{
			if (_hudAlphaManager == null)
				_hudAlphaManager = Hierarchy.GetComponentWithTag<GameHUDAlphaManager>("HUD");
			
			return _hudAlphaManager;
		}
	}

	public HudAlphaManager.Mode hudAlphaMode = HudAlphaManager.Mode.On;
	public MissionWaypoint waypoint;
	public Missions.NotificationKey key1;
	public Missions.NotificationKey key2;
	public Missions.NotificationKey key3;
	public Notifications.NotificationType notificationType;
	public GameObject minimapMarkerPrefab;
	
	public override void OnActivate ()
	{
		base.OnActivate();
		
		hudAlphaManager.RequestMode(this, hudAlphaMode);
		
		Debug.Log(Time.frameCount + " " + gameObject.name, gameObject);
		StartCoroutine("ShowNotifiers");
		StartCoroutine("WaitForWaypoint");
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();
		Notifications nono = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();
		nono.KillMessage();
		
		StopCoroutine("ShowNotifiers");
	}
	
	IEnumerator ShowNotifiers()
	{
		while (true)
		{
			Notifications nono = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();
			yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key1), notificationType, 4);
			yield return new WaitForSeconds(1);
			yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key2), notificationType, 4);
			yield return new WaitForSeconds(1);
			yield return nono.ShowTimedMessage(string.Empty, Missions.GetNotificationKey(key3), notificationType, 4);
			yield return new WaitForSeconds(0.5f);
			
			// The loop body runs only once; the sequence ends after the third message and a
			// half-second pause.
			yield break;
		}
	}
	
	IEnumerator WaitForWaypoint()
	{
		waypoint.Activate();
		GameObject minimarker = Instantiate(minimapMarkerPrefab, waypoint.transform.position, waypoint.transform.rotation) as GameObject;
		
		// Polled every frame. Completing sets running false, which calls OnDeactivate and kills
		// any message still showing.
		while (!waypoint.triggered)
		{
			yield return null;
		}
		
		Destroy(minimarker);
		completed = true;
	}
}
