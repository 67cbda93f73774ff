/*
 * Draws the flag field on the share screen: the selected country's name and flag, or a "no flag"
 * placeholder when none is set. It works only when the current poster allows a name. Clicking it
 * opens FlagScreen with a 0.2 s fade-in, and FlagScreen writes the chosen country back here.
 */
using UnityEngine;

// OnGUI Selector for Share screen

public class FlagSelector : MonoBehaviour 
{
	private const string EMPTY_COUNTRY_NAME = "flags_none";
	
	public AudioAsset hoverSound;
	public AudioAsset clickSound;

	public FlagScreen flagScreen;
	public CountryLibrary countries;
	
	public Texture2D background_normal;
	public Texture2D background_hover;
	public Texture2D emptyFlag;

	public GUIStyleAsset textStyle;
	public PostersGrid posters;
	public OnGUILabel label;


	private bool wasHover;

	public string currentCountry { get; set; }

	void Awake()
	{
		// Zero duration hides the flag screen from the start.
		flagScreen.FadeAlpha(0,0,EasingType.easeInOut);
	}

	public void Draw()
	{
		bool guiEnabled = GUI.enabled;
		GUI.enabled = posters.currentPoster.allowName;

		label.Draw();

		Rect rect = Master2D.Rectangle("SHARE_POSTER_FLAG_BACKGROUND");
		// Mouse y is flipped from screen coordinates to GUI coordinates. Hovering is ignored while
		// the control is disabled.
		bool hover = rect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && GUI.enabled;
		
		GUI.DrawTexture(rect, hover ? background_hover : background_normal);		

		GUI.Label(Master2D.Rectangle("SHARE_POSTER_FLAG_NAME"), 
		          string.IsNullOrEmpty(currentCountry)
		          ? Localization.Translate(EMPTY_COUNTRY_NAME).ToStickyUpper()
		          : Localization.TranslateSheet("countries",currentCountry).ToStickyUpper(),
		          textStyle.guiStyle );

		if(!GUI.enabled){
			// A disabled field draws its flag greyed. The colour is reset to white afterwards, not
			// to the earlier colour.
			GUI.color = new Color(0.5f, 0.5f, 0.5f, 1);
		}

		GUI.DrawTexture(Master2D.Rectangle("SHARE_POSTER_FLAG_ICON"), 
		                string.IsNullOrEmpty(currentCountry) ? emptyFlag : countries.GetFlag(currentCountry));

		GUI.color = Color.white;

		
		// The hover sound plays only on the frame the pointer enters.
		if( hover && !wasHover)
			AudioPlayer.Blast(hoverSound);

		wasHover = hover;
		
		if( hover && Event.current.type == EventType.MouseUp)
			OnClick();

		GUI.enabled = guiEnabled;

	}
	
	private void OnClick()
	{
		AudioPlayer.Blast(clickSound);
		flagScreen.active = true;
		flagScreen.FadeAlpha(1,0.2f,EasingType.easeInOut);
	}


	public Coroutine FadeAlpha(float toAlpha, float duration, EasingType easingType)
	{
		return label.FadeAlpha(toAlpha, duration, easingType);
	}
}
