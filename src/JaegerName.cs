/*
 * Handles the robot name text field on the share screen. Entry is limited to 40 characters,
 * newlines are removed, and the text is upper-cased. It is enabled only when the current poster
 * allows a name. displayName returns the profanity-filtered name. The filtered result is cached
 * against the raw text, so filtering runs again only when the text changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class JaegerName : MonoBehaviour 
{
	private const int MAX_LENGTH = 40;
	
	public AudioAsset hoverSound;
	public AudioAsset clickSound;
	public Profanity profanity;

	public PostersGrid posters;	
	public OnGUILabel label;

	public Texture2D background_normal;
	public Texture2D background_hover;
	
	public GUIStyleAsset textStyle;
	public GUIStyleAsset backgroundTextStyle;

	public Color markerColor = Color.white;

	private KeyValuePair<string, string> lastInput = new KeyValuePair<string, string>();
	private string text;
	private bool wasHover;
	private bool wasActive;

	public string displayName
	{
		get
		{
			// Until the profanity filter is ready, the name reads as empty.
			if( !profanity.ready )
				return string.Empty;

			if( lastInput.Key != text  )
				lastInput = new KeyValuePair<string, string>(text, profanity.FilterInput( text ));

			return lastInput.Value;
		} 
	}

	void Awake()
	{
		text = string.Empty;
	}
	
	public void Draw()
	{
		GUI.enabled = posters.currentPoster.allowName;
		GUI.skin.settings.selectionColor = markerColor;
		label.Draw();
		
		// The text field gets the control name "input" so its focus can be detected. Gaining focus
		// plays the click sound once.
		bool focused = ( GUI.GetNameOfFocusedControl() == "input" ) && GUI.enabled;

		Rect rect = Master2D.Rectangle("SHARE_JAEGER_NAME_BACKGROUND");
		bool hover = rect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y))&& GUI.enabled;
		GUI.DrawTexture(rect, hover || focused ? background_hover : background_normal );

		if( hover && !wasHover)
			AudioPlayer.Blast(hoverSound);

		wasHover = hover;

		if( focused && !wasActive)
			AudioPlayer.Blast(clickSound);

		wasActive = focused;

		// The placeholder shows only while the field is empty and is drawn under the text field.
		if( string.IsNullOrEmpty(text) )
			GUI.Label(Master2D.Rectangle("SHARE_JAEGER_NAME_INPUT"), 
		              Localization.Translate("jaegername_type"),
		          backgroundTextStyle.guiStyle  );

		GUI.SetNextControlName("input");
		// The text is cleaned each frame: carriage returns and line feeds are removed and it is
		// upper-cased.
		text = GUI.TextField(Master2D.Rectangle("SHARE_JAEGER_NAME_INPUT"), text, MAX_LENGTH, textStyle.guiStyle).Replace("\n",string.Empty).Replace("\r",string.Empty).ToUpper();

		// GUI.enabled is reset to true, not to its earlier value.
		GUI.enabled = true;
	}

	public Coroutine FadeAlpha(float toAlpha, float duration, EasingType easingType)
	{
		return label.FadeAlpha(toAlpha, duration, easingType);
	}
}
