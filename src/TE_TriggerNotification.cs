/*
 * Shows a timed notification with the configured title key, body key, type and display time each
 * time it is triggered. The notifications component is found under the HUD-tagged object on first
 * use and cached.
 */
using UnityEngine;

public class TE_TriggerNotification : TriggeredEvent
{
    Notifications _notifications;
    Notifications notifications => _notifications ?? (_notifications = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>());

    public Missions.NotificationKey notificationKey_title;
    public Missions.NotificationKey notificationKey_body;
    public Notifications.NotificationType notificationType;
    public float displayTime = 5f;

    public override void Trigger()
    {
        notifications.ShowTimedMessage(Missions.GetNotificationKey(notificationKey_title), Missions.GetNotificationKey(notificationKey_body), notificationType, displayTime);
    }
}
