/*
 * Shows one pop-up notification at a time. Each message fades in, plays a sound chosen by its
 * type, is held until its interruptor coroutine ends, and then fades out. Every ShowMessage
 * overload starts DoShowMessage by name, which first fades out whatever is showing and then swaps
 * in the text, translated and upper-cased when asked. A message with no positive display time
 * waits forever, so it only gives way to a newer message or to KillMessage. innerAlpha is the
 * pop-up's own fade, and OnGUI multiplies it by the alpha set from outside.
 */
using UnityEngine;
using System.Collections;

public class Notifications : MonoBehaviour, IFadable
{
	public string titleStyleString;
	public string bodyStyleString;

	GUIStyleList _guiStyleList;

	const float FADE_TIME = .2f;

	public Texture2D popup_bg, icon; 

	public AudioAsset genericAudio, alertAudio, attentionAudio;

	string currentTitle = string.Empty, currentMessage = string.Empty;

	private struct NotifierInput
	{
		public string title;
		public string message;
		public NotificationType notificationType;
		/// <summary>
		/// The message stays up until this coroutine finishes.
		/// </summary>
		public IEnumerator interruptor;
		public bool autoTranslate;
		public NotifierInput(string title, string message, NotificationType notificationType, IEnumerator interruptor, bool autoTranslate)
		{
			this.title = title;
			this.message = message;
			this.notificationType = notificationType;
			this.interruptor = interruptor;
			this.autoTranslate = autoTranslate;
		}
	}

	float _alpha = 0f;
	public float alpha	{	get { return _alpha; }	set { _alpha = value; }	}

	public enum NotificationType
	{
		Generic,
		Alert,
		Attention
	}

	GUIStyleList guiStyleList
	{
		get
		{
			if(_guiStyleList == null)
				_guiStyleList = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList");
			
			return _guiStyleList;
		}
	}

	GUIStyle titleStyle { get { return guiStyleList.lookup[titleStyleString].guiStyle; } }
	GUIStyle bodyStyle { get { return guiStyleList.lookup[bodyStyleString].guiStyle; } }

	float innerAlpha = 0f;
	int shownMessages = 0;

	#region Showing Messages

	/// <summary>
	/// Never finishes, so a message held by it lasts until a newer message or KillMessage replaces
	/// it.
	/// </summary>
	public static IEnumerator WaitForNext()
	{
		while(true)
			yield return null;
	}

	/// <summary>
	/// Yields every frame for as long as the Timer tests true.
	/// </summary>
	public static IEnumerator WaitForTimer(float waitDuration)
	{
		Timer t = new Timer(waitDuration);
		
		while(t)
			yield return null;
	}

	public Coroutine ShowTimedMessage(string title, string message, NotificationType notificationType, float displayTime)
	{
		return ShowMessage(title, message, notificationType, displayTime);
	}

	public Coroutine ShowTimedMessage(string title, string message, NotificationType notificationType, float displayTime, bool autoTranslate)
	{
		return ShowMessage(title, message, notificationType, displayTime, autoTranslate);
	}

	public void KillMessage()
	{
		StopAllCoroutines();
		// StopAllCoroutines also ends any fade in progress. FadeOut then starts from the current
		// innerAlpha, and its length shrinks to match.
		StartCoroutine("FadeOut");
	}

	public Coroutine ShowMessage(string title, NotificationType notificationType, string message)
	{
		return ShowMessage(title, notificationType, message, true);
	}

	public Coroutine ShowMessage(string title, NotificationType notificationType, string message, bool autoTranslate)
	{
		return StartCoroutine("DoShowMessage", new NotifierInput(title, message, notificationType, WaitForNext(), autoTranslate));
	}

	public Coroutine ShowMessage(string title, string message, NotificationType notificationType, float displayTime)
	{
		return ShowMessage(title, message, notificationType, displayTime, true);
	}

	public Coroutine ShowMessage(string title, string message, NotificationType notificationType, float displayTime, bool autoTranslate)
	{
		IEnumerator interrupt = WaitForNext();
		// A display time of zero or less keeps WaitForNext, so the message stays until replaced.
		if(displayTime > 0f)
			interrupt = WaitForTimer(displayTime);

		return StartCoroutine("DoShowMessage", new NotifierInput(title, message, notificationType, interrupt, autoTranslate));
	}

	IEnumerator DoShowMessage(NotifierInput input)
	{
		// Numbers this message. Each later call increments shownMessages, which the check at the
		// end compares against.
		int shown = ++shownMessages;
		string title = input.title;
		string message = input.message;

		NotificationType notificationType = input.notificationType;
		IEnumerator interruptFunction = input.interruptor;

		AudioAsset audio;
		switch(notificationType)
		{
			case NotificationType.Alert:
				audio = alertAudio;
				break;
			case NotificationType.Attention:
				audio = attentionAudio;
				break;
			case NotificationType.Generic:
			default:
				audio = genericAudio;
				break;
		}

		// From an innerAlpha of 0, the fade-out's Timer gets zero duration.
		if(currentMessage != null)
			yield return StartCoroutine("FadeOut");


        if (input.autoTranslate)
        {
            // Empty or null text is stored as empty, so OnGUI skips that label.
            currentTitle = string.IsNullOrEmpty(title) ? string.Empty : Localization.Translate(title).ToStickyUpper();
            currentMessage = string.IsNullOrEmpty(message) ? string.Empty : Localization.Translate(message).ToStickyUpper();
        }
        else
        {
            currentTitle = title;
            currentMessage = message;
        }

		yield return StartCoroutine("FadeIn");

		AudioPlayer.Blast(audio);

		// The message is held here until its interruptor completes.
		yield return StartCoroutine(interruptFunction);

		// A newer message has taken over the pop-up, so only the newest one fades it out.
		if(shown == shownMessages)
			yield return StartCoroutine("FadeOut");
	}
	#endregion

	IEnumerator FadeIn()
	{
		yield return StartCoroutine("Fade", 1f);
	}

	IEnumerator FadeOut()
	{
		yield return StartCoroutine("Fade", 0f);
	}

	IEnumerator Fade(float target)
	{
		// Duration scales with the distance still to cover. A full fade takes 0.2 seconds, and a
		// fade from 0.5 to 1 takes 0.1.
		Timer t = new Timer(FADE_TIME * Mathf.Abs(target - innerAlpha), true);
		float src = innerAlpha;

		while(t)
		{
			innerAlpha = Mathf.Lerp(src, target, t.progress);
			yield return null;
		}

		// Snaps to the exact target once the timer ends.
		innerAlpha = target;
	}

	void OnGUI()
	{
		// A negative depth puts the pop-up in front of GUI drawn at higher depth values.
		GUI.depth = -998;
		GUI.color = new Color(1, 1, 1, alpha * innerAlpha);
		
		//draw background
		GUI.DrawTexture(Master2D.Rectangle("NOTIFICATION_BG"), popup_bg);
		
		//draw icon
		GUI.DrawTexture(Master2D.Rectangle("NOTIFICATION_ICON"), icon);

		//draw notification
		if(!string.IsNullOrEmpty(currentTitle))
			GUI.Label(Master2D.Rectangle("NOTIFICATION_TITLE"), currentTitle, titleStyle);

		if(!string.IsNullOrEmpty(currentMessage))
			GUI.Label(Master2D.Rectangle("NOTIFICATION_BODY"), currentMessage, bodyStyle);
	}
}
