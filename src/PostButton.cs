/*
 * Base class for the share-screen buttons. Draw lays out a background, icon and localized label
 * around a named 2D element and plays the hover sound. On mouse-up it schedules the subclass's
 * Click one frame later. TrackClick sends analytics events whose counters live in a static table
 * shared by every button. FadeAlpha eases the alpha that tints everything the button draws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public abstract class PostButton : MonoBehaviour {
	public AudioAsset hoverSound;
	public AudioAsset clickSound;
	
	public string backgroundElement;
	public Texture2D background;
	public Texture2D backgroundHover;
	public Texture2D icon;
	public string text;
	public GUIStyleAsset textStyle;
	
	public string shareBackground = "SHARE_BUTTON";
	public string shareIcon = "SHARE_BUTTON_ICON";
	public string shareText = "SHARE_BUTTON_LABEL";
	
	public int guiDepth = -1;
	
	bool click;
	bool wasHover;
	float alpha = 1f;

	protected abstract void Click();

	public void Draw() {
		GUI.depth = guiDepth;
		GUI.color = new Color(1f, 1f, 1f, alpha);
		
		var bounds = Master2D.Rectangle(shareBackground);
		
		// Takes the size of the shareBackground element and centers it on backgroundElement.
		// offset is the distance of that move, and the icon and label rects are shifted by the
		// same amount so they stay on the background.
		var rect = Math.SetCenter(bounds, Master2D.Rectangle(backgroundElement).center);
		var offset = rect.center - bounds.center;
		
		var hover = rect.Contains(TextUtils.guiMousePos) && GUI.enabled;

		if (hover && Event.current.type == EventType.MouseUp) {
			// click stays true until SendClick finishes, so the pressed material is used for the
			// frames in between.
			click = true;
		}
		
		if (hover && !wasHover) {
			AudioPlayer.Blast(hoverSound);
		}
		
		wasHover = hover;
		
		var colorCache = GUI.color;
		// Color.gray halves RGB and keeps alpha, so a disabled button draws darker at the same
		// fade; hover is false while disabled, so it also cannot be clicked.
		GUI.color = colorCache * (GUI.enabled ? Color.white : Color.gray);
		
		GUIUtils.Draw(rect, hover ? backgroundHover : background, click ? GUIUtils.hoverMat : GUIUtils.normalMat);
		GUIUtils.Draw(Master2D.Rectangle(shareIcon, offset), icon, click ? GUIUtils.hoverMat : GUIUtils.normalMat);

		GUI.color = colorCache;
		
		ButtonUtils.Label(Master2D.Rectangle(shareText, offset), Localization.Translate(text), textStyle.guiStyle, 1f, 1f, 0f);

		if (hover && Event.current.type == EventType.MouseUp) {
			StartCoroutine(SendClick());
		}
	}

	IEnumerator SendClick() {
		yield return null;
		AudioPlayer.Blast(clickSound);
		Click();
		click = false;
	}

	public Coroutine FadeAlpha(float toAlpha, float duration, EasingType easingType) {
		return StartCoroutine(DoFadeAlpha(toAlpha, duration, easingType));
	}

	IEnumerator DoFadeAlpha(float toAlpha, float duration, EasingType easingType) {
		var initAlpha = alpha;
		var t = new Timer(duration);
		while (t) {
			alpha = Mathf.Lerp(initAlpha, toAlpha, EasingFunction.Create(easingType).Ease(t.progress));	
			yield return null;
		}
		alpha = toAlpha;
	}

	protected void TrackClick(ShareBtn.Platform? platform) {
		// A null platform means a download; any platform other than Facebook is counted as
		// Twitter.
		var type = platform == null ? Publish.Type.DOWNLOAD : (platform == ShareBtn.Platform.Facebook) ? Publish.Type.FACEBOOK : Publish.Type.TWITTER;
		Track(publishEvents[type]);
		Track(publishEvents[Publish.Type.ANY]);
	}
	
	private class Publish {
		public enum Type { ANY, FACEBOOK, TWITTER, DOWNLOAD }
		public Type type;
		public string trackingId;
		public int timesPublished;
		
		public Publish(Type type, string trackingId) {
			this.type = type;
			this.trackingId = trackingId;
		}
	}
	
	private static Dictionary<Publish.Type, Publish> publishEvents = new Dictionary<Publish.Type, Publish>() {
		{ Publish.Type.ANY,      new Publish(Publish.Type.ANY, "PosterCreated") },
		{ Publish.Type.FACEBOOK, new Publish(Publish.Type.FACEBOOK, "PosterUploadedToFacebook") },
		{ Publish.Type.TWITTER,  new Publish(Publish.Type.TWITTER, "PosterUploadedToTwitter") },
		{ Publish.Type.DOWNLOAD, new Publish(Publish.Type.DOWNLOAD, "PosterDownloaded") },
	};
	
	static private void Track(Publish p) {
		// += yields the new count, so the first event for a type sends 1. Each click sends its own
		// type and ANY, so a download followed by a Facebook post sends PosterCreated with 1, then
		// 2.
		GA.API.Design.NewEvent(p.trackingId, p.timesPublished += 1);
	}
}
