/*
 * When an Entity picks this up, instantly recharges everything in its SpecialMoveManager, logs two
 * debug lines and shows a timed generic notification. Entities with no SpecialMoveManager child
 * are ignored and get no message. The Transform and the Notifications under the HUD-tagged object
 * are each looked up once and cached.
 */
using UnityEngine;

public class Pickup_PowerUp : Pickup {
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
		SpecialMoveManager smm = picker.GetComponentInChildren<SpecialMoveManager>();
		if(smm == null) return;
		Debug.Log(picker.gameObject.name + " should be a little more powerful now!");
		Debug.Log("MAXIMIZE POWER!");
		
		notifications.ShowTimedMessage(Missions.GetNotificationKey(Missions.NotificationKey.empty),
			Missions.GetNotificationKey(Missions.NotificationKey.snapdragon_power_activated), Notifications.NotificationType.Generic, 4);
		smm.InstantRechargeAll();
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.magenta;
		// Four magenta slabs, each offset 15 units along a horizontal axis, outline a square ring
		// around the pickup in the editor.
		Gizmos.DrawCube(trans.position + Vector3.right * 15, new Vector3(15, 45, 45) );
		Gizmos.DrawCube(trans.position - Vector3.right * 15, new Vector3(15, 45, 45) );
		Gizmos.DrawCube(trans.position + Vector3.forward * 15, new Vector3(45, 45, 15) );
		Gizmos.DrawCube(trans.position - Vector3.forward * 15, new Vector3(45, 45, 15) );
	}
}
