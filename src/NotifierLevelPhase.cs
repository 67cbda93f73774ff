/*
 * Level phase that shows a title and body notification when activated, then marks itself completed
 * once the message coroutine finishes. Deactivating it removes the message and stops that
 * coroutine, so completion is not set afterwards.
 */
using System.Collections;

using UnityEngine;

public class NotifierLevelPhase : LevelPhase
{
    Notifications _notifications;
    /// <summary>
    /// Looked up under the object tagged "HUD" on first use, then cached.
    /// </summary>
    Notifications notifications => _notifications ?? (_notifications = GameObject.FindWithTag("HUD").GetComponentInChildren<Notifications>());

    public Missions.NotificationKey notificationKey_title;
    public Missions.NotificationKey notificationKey_body;
    public Notifications.NotificationType notificationType;
    public float displayTime = 5f;

    public override void OnActivate()
    {
        base.OnActivate();
        // Started by name so that the StopCoroutine call by name in OnDeactivate can cancel it.
        StartCoroutine("DoOnActivate");
    }

    public override void OnDeactivate()
    {
        notifications.KillMessage();
        StopCoroutine("DoOnActivate");
    }

    IEnumerator DoOnActivate()
    {
        yield return notifications.ShowMessage(Missions.GetNotificationKey(notificationKey_title), Missions.GetNotificationKey(notificationKey_body), notificationType, displayTime);
        completed = true;
    }
}
