/*
 * Tracks the survival wave number and shows HUD notifications when waves start and end, driven by
 * the GameEvents survival-wave events subscribed in Start. The counter starts at 1 and advances on
 * each completed wave, so the next start message shows the new number.
 */
using UnityEngine;
using System;
using Stopwatch = System.Diagnostics.Stopwatch;

public class KaijuWaveCounter : MonoBehaviour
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

	private int _currentWave = 1;
	public int currentWave { get { return _currentWave; } }

	void Start()
	{
		GameEvents.onSurvivalWaveCompleted.Subscribe(OnWaveCompleted);
		GameEvents.onSurvivalWaveStarted.Subscribe(OnWaveStarted);
	}

	public void OnWaveCompleted()
	{
		_currentWave++;

		string compl_title = Missions.GetNotificationKey(Missions.NotificationKey.wave_completed);
		string compl_body = Missions.GetNotificationKey(Missions.NotificationKey.wave_compliment);

		this.notifications.ShowTimedMessage(compl_title, compl_body, Notifications.NotificationType.Attention, 3,
			true);
	}

	public void OnWaveStarted()
	{		
		string spwn_title = Missions.GetNotificationKey(Missions.NotificationKey.wave_spawned);
		string spwn_warn = Localization.Translate(Missions.GetNotificationKey(Missions.NotificationKey.notification_warning)).ToStickyUpper();		
		// The wave key's translation receives the current wave number as an argument, for example
		// 3 after two completed waves.
		string spwn_body = Localization.Translate(spwn_title, currentWave.ToString()).ToStickyUpper();
		
		this.notifications.ShowTimedMessage(spwn_warn, spwn_body, Notifications.NotificationType.Alert, 3, false);	
	}
}
