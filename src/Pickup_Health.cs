/*
 * When an Entity picks this up, restores its HealthStatus to maximum and shows a timed generic
 * notification. Entities with no HealthStatus child are ignored and get no message. The Transform
 * and the Notifications under the HUD-tagged object are each looked up once and cached.
 */
using UnityEngine;

public class Pickup_Health : Pickup {
	Transform _trans;
	Transform trans {
		get {
			if(_trans == null) _trans = transform;
			return _trans;
		}
	}
	
	Notifications _notifications;
	Notifications notifications {
		get {
			if(ReferenceEquals(_notifications, null)) _notifications = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>();
			return _notifications;
		}
	}
	
	protected override void OnWasPicked (Entity picker) {
		HealthStatus hs = picker.GetComponentInChildren<HealthStatus>();
		if(hs == null) return;
		
		notifications.ShowTimedMessage(Missions.GetNotificationKey(Missions.NotificationKey.empty),
			Missions.GetNotificationKey(Missions.NotificationKey.snapdragon_health_activated), Notifications.NotificationType.Generic, 4);
		
		hs.MaximizeHealth();
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		// Two crossed red boxes mark the pickup in the editor.
		Gizmos.DrawCube(trans.position, new Vector3(15, 45, 45));
		Gizmos.DrawCube(trans.position, new Vector3(45, 45, 15));
	}
}
