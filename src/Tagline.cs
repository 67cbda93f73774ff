/*
 * Lets the player pick one tagline, or none, from a row of toggle buttons; tagline holds the
 * chosen text and is null for none.
 */
using UnityEngine;

public class Tagline : MonoBehaviour {
	[System.Serializable]
	public class TagLineInfo {
		public string tagline;
		public OnGUIIconTextButton button;
	}
	
	public OnGUILabel label;
	public PostersGrid posters;	
	public OnGUIIconTextButton button_none;
	public TagLineInfo[] lines;

	public string tagline {get; private set;}

	public void Draw() {
		var enabled = GUI.enabled;
		// The buttons are disabled when the selected poster does not allow a name, and the
		// caller's GUI.enabled is restored at the end.
		GUI.enabled = posters.currentPoster.allowName;
	
		label.Draw();

		button_none.Toggle(tagline == null);
		button_none.Draw();

		if (button_none.wasClicked) {
			tagline = null;
		}
		
		foreach (var line in lines) {
			line.button.Toggle(tagline == line.tagline);
			line.button.Draw();
			if (line.button.wasClicked) {
				tagline = line.tagline;
			}			
		}
		GUI.enabled = enabled;
	}

	public Coroutine FadeAlpha(float toAlpha, float duration, EasingType easingType) {
		button_none.FadeAlpha(toAlpha, duration, easingType);
		foreach (var line in lines) {
			line.button.FadeAlpha(toAlpha, duration, easingType);
		}
		// Returns the label's fade so callers can wait on it; the button fades run alongside it.
		return label.FadeAlpha(toAlpha, duration, easingType);
	}
}
