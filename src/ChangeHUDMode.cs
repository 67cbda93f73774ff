/*
 * Requests a HUD mode from a HudAlphaManager when a chosen trigger fires and releases the request
 * on a second trigger. OnEnable either applies the mode at once, for Start, or subscribes Set and
 * Release to matching game events, and OnDisable unsubscribes them. Never, or Start as the release
 * trigger, leaves the request in place.
 */
using UnityEngine;

public class ChangeHUDMode : MonoBehaviour {

	public enum Trigger
	{
		Start,
		PlayerEntered,
		CameraReleased,
		BeginMission,
		Never
	}

	public HudAlphaManager hudManager;
	public HudAlphaManager.Mode to;

	public Trigger trigger = Trigger.PlayerEntered;
	public Trigger releaseTrigger = Trigger.Never;

	void OnEnable()
	{
		switch (trigger)
		{
			case Trigger.Start:
				Set();
				break;
			case Trigger.PlayerEntered:
				GameEvents.onPlayerEnteredScene.Subscribe(Set);
				break;
			case Trigger.BeginMission:
				GameEvents.onBeginMission.Subscribe(Set);
				break;
			case Trigger.CameraReleased:
				GameEvents.onCameraReleased.Subscribe(Set);
				break;
		}

		switch (releaseTrigger)
		{
			case Trigger.PlayerEntered:
				GameEvents.onPlayerEnteredScene.Subscribe(Release);
				break;
			case Trigger.BeginMission:
				GameEvents.onBeginMission.Subscribe(Release);
				break;
			case Trigger.CameraReleased:
				GameEvents.onCameraReleased.Subscribe(Release);
				break;
		}
	}

	void Set()
	{
		// The request is made in this component's name, and Release withdraws it by the same name.
		hudManager.RequestMode(this, to);
	}

	void Release()
	{
		hudManager.ReleaseMode(this);
	}

	void OnDisable()
	{
		// Start left no subscription to undo, and disabling does not release a mode already
		// requested.
		switch (trigger)
		{
			case Trigger.PlayerEntered:
				GameEvents.onPlayerEnteredScene.Unsubscribe(Set);
				break;
			case Trigger.BeginMission:
				GameEvents.onBeginMission.Unsubscribe(Set);
				break;
			case Trigger.CameraReleased:
				GameEvents.onCameraReleased.Unsubscribe(Set);
				break;
		}
		
		switch (releaseTrigger)
		{
			case Trigger.PlayerEntered:
				GameEvents.onPlayerEnteredScene.Unsubscribe(Release);
				break;
			case Trigger.BeginMission:
				GameEvents.onBeginMission.Unsubscribe(Release);
				break;
			case Trigger.CameraReleased:
				GameEvents.onCameraReleased.Unsubscribe(Release);
				break;
		}
	}
}
