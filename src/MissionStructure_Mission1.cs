/*
 * Mission 1 sequence: with player input disabled and a letterbox shown, it plays the intro
 * cutscene and waits for it. It then hides the letterbox, cuts to the game camera, releases this
 * script's HUD alpha request, re-enables input and shows the first notification.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class MissionStructure_Mission1 : MissionStructure
{
	[Serializable]
	public class Notification
	{
		public Missions.NotificationKey titleKey;
		public Missions.NotificationKey bodyKey;
	}

	public Cutscene introCutscene;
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
	public Notifications.NotificationType notificationType;
	public Notification notification_1 = new Notification();
	
	protected override IEnumerator ExecuteStructure()
	{
		while (true)
		{
			Debug.Log("1. Start Cutscene.");
			playerInput.Disable(this);
			letterbox.Show();
			yield return StartCoroutine(PlayCutscene(introCutscene));
			
			Debug.Log("2. Cutscene finished.", introCutscene);
			letterbox.Hide();

			Debug.Log("3. Back to gameCam");
			// set game camera
			camControl.HardCut(gameCam);
			
			Debug.Log("4. HUD Alpha release");
			hudAlphaManager.ReleaseMode(this);
			
			Debug.Log("5. Player Input back");
			// and turn on player input again
			playerInput.Enable(this);

			// The keys are passed as their enum names via ToString rather than through
			// Missions.GetNotificationKey.
			notifications.ShowTimedMessage(notification_1.titleKey.ToString(), notification_1.bodyKey.ToString(),
				notificationType, 5f);
			
			// After 100 seconds and one more frame, the loop starts over and plays the cutscene
			// again.
			yield return new WaitForSeconds(100);
			
			yield return null;
		}
	}
}
