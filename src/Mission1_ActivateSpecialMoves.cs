/*
 * Shows one notification built from the title and body keys for displayTime seconds, and completes
 * once the ShowMessage result has been yielded on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mission1_ActivateSpecialMoves : LevelPhase
{
	private Notifications _notifications;
	private Notifications notifications
	{
		get
		{
			if (_notifications == null)
				_notifications = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();

			return _notifications;
		}
	}

	public Missions.NotificationKey notificationKey_title;
	public Missions.NotificationKey notificationKey_body;
	public Notifications.NotificationType notificationType;
	public float displayTime = 5f;
	
	public override void OnActivate ()
	{
		base.OnActivate ();
		StartCoroutine("DoOnActivate");
	}
	
	public override void OnDeactivate ()
	{
		notifications.KillMessage();
		StopCoroutine("DoOnActivate");
	}
	
	IEnumerator DoOnActivate()
	{
		yield return notifications.ShowMessage(Missions.GetNotificationKey(notificationKey_title), Missions.GetNotificationKey(notificationKey_body), notificationType, displayTime);
		// Completing sets running false, which calls OnDeactivate; that clears the message and
		// stops this coroutine.
		completed = true;
	}
}
