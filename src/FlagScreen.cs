/*
 * Shows a scrollable grid of country flags for picking a country on the share screen. FlagSelector
 * opens it by setting active and calling FadeAlpha. Clicking a flag passes the country to the
 * selector right away. OK confirms the choice, and no-flag clears the selector's country; both
 * close the screen. Hover and click sounds play when the pointer enters a new element; lastElem
 * tracks the last one for both grid cells and buttons.
 */
using UnityEngine;
using System.Collections;

// screen where player chooses between countries

public class FlagScreen : MonoBehaviour
{
	private const string NOFLAG_TEXT = "noflag";
	private const string OK_TEXT = "ok";

	public AudioAsset hoverSound;
	public AudioAsset clickSound;
	
	public FlagSelector selector;
	public CountryLibrary countries;

	public Texture2D background_normal;
	public Texture2D background_hover;

	public GUIStyleAsset normalTextStyle;
	public GUIStyleAsset selectedTextStyle;
	public GUIStyleAsset hoverTextStyle;
	public GUISkin scrollBarSkin;

	public Texture2D noneTexture;

	private bool _active = false;
	public OnGUILabel label;


	private float alpha;
	private string currentCountry;
	private string lastElem;
	private float offset;

	public bool active
	{
		get
		{
			return _active;
		}
		set
		{
			// OnActivate runs only on a change from inactive to active.
			if( value && !_active )
				OnActivate();
			_active = value;
		}
	}

	void OnActivate()
	{
		// With no country chosen yet, the library's first country is selected.
		if(string.IsNullOrEmpty(currentCountry))
			currentCountry = SLinq.Enumerable.First(countries.GetCountries()).Key;
	}

	public void Draw()
	{
		Color originalColor = GUI.color;
		// Scales the current GUI alpha by this screen's fade alpha. The original colour is
		// restored at the end of Draw.
		GUI.color = new Color(originalColor.r, originalColor.g, originalColor.b, originalColor.a * alpha);

		int index = 0;
		Rect area = Master2D.Rectangle("SHARE_FLAG_AREA");
		Rect grid = Master2D.Rectangle("SHARE_FLAG_GRID");
		float height = grid.height + 5;
		
		GUISkin originalSkin = GUI.skin;
		GUI.skin = scrollBarSkin;
		// The scroll position is read back every frame, so the offset keeps the user's scrolling.
		offset = GUI.BeginScrollView(area, new Vector2(0, offset), new Rect(0, 0, grid.width, height)).y;
		GUI.skin = originalSkin;

		foreach(var kvp in countries.GetCountries())
		{
			// Cells fill row by row using the grid's count. For example, with a count of 4, index
			// 5 gives y = 1 and x = 1.
			int y = index / Master2D.GetRowCount("SHARE_FLAG_GRID");
			int x = index++ % Master2D.GetRowCount("SHARE_FLAG_GRID");
			Rect elem = Master2D.Rectangle("SHARE_FLAG_GRID",y,x);
			bool active = currentCountry == kvp.Key;
			// Mouse y is flipped into GUI space and shifted by the scroll offset to match cell
			// coordinates inside the scroll view. The second test stops rows scrolled out of the
			// visible area from reacting.
			bool hover = elem.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y + offset))
				&& area.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y));
			
			if( hover )
			{
				if(lastElem != kvp.Key)
					AudioPlayer.Blast(hoverSound);
				
				lastElem = kvp.Key;
			}
			
			if( hover && Event.current.type == EventType.MouseUp)
			{
				AudioPlayer.Blast(clickSound);
				currentCountry = kvp.Key;
				selector.currentCountry = currentCountry;
			}
				
			// The cell's position relative to the scroll area is used to place the icon and text
			// sub-rectangles inside the view.
			Vector2 o = new Vector2 (elem.x, elem.y) - new Vector2 (area.x, area.y);

			if( active )
				GUI.DrawTexture(Master2D.Rectangle("SHARE_FLAG_COUNTRY_ICON_BACK", o), Imaging.blankTexture);
			
			GUI.DrawTexture(Master2D.Rectangle("SHARE_FLAG_COUNTRY_ICON_FORE", o), kvp.Value);
			GUI.Label(Master2D.Rectangle("SHARE_FLAG_COUNTRY_TEXT", o), 
			          (Localization.TranslateSheet("countries",kvp.Key)).ToStickyUpper(),
			          ( active ? selectedTextStyle : hover ? hoverTextStyle : normalTextStyle).guiStyle  );
		}
		GUI.EndScrollView();

		if(Button("SHARE_FLAG_OK_BACKGROUND", "SHARE_FLAG_OK_ICON", "SHARE_FLAG_OK_TEXT", countries.GetFlag(currentCountry), OK_TEXT))
		{
			AudioPlayer.Blast(clickSound);
			selector.currentCountry = currentCountry;
			active = false;
		}
		
		if(Button("SHARE_FLAG_NOFLAG_BACKGROUND", "SHARE_FLAG_NOFLAG_ICON", "SHARE_FLAG_NOFLAG_TEXT", noneTexture, NOFLAG_TEXT))
		{
			AudioPlayer.Blast(clickSound);
			// No-flag clears only the selector. This screen's own currentCountry is kept for the
			// next time it opens.
			selector.currentCountry = null;
			active = false;
		}

		label.Draw();

		GUI.color = originalColor;
	}

	/// <summary>
	/// Draws a background, icon and label. It returns true only for a mouse-up while the pointer is
	/// over the background.
	/// </summary>
	private bool Button(string elemBg, string elemIcon, string elemTxt, Texture2D icon, string text)
	{
		Rect bg = Master2D.Rectangle(elemBg);
		bool hover = bg.Contains(new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y));

		GUI.DrawTexture(bg, hover ? background_hover : background_normal);		
		GUI.DrawTexture(Master2D.Rectangle(elemIcon), icon);
		GUI.Label(Master2D.Rectangle(elemTxt), Localization.Translate(text), normalTextStyle.guiStyle );

		if( hover )
		{
			if(elemBg != lastElem)
				AudioPlayer.Blast(hoverSound);
			
			lastElem = elemBg;
		}
		
		return hover && Event.current.type == EventType.MouseUp;
	}


    /// <summary>
    /// The label fades alongside, but the returned coroutine follows only this screen's alpha.
    /// </summary>
    public Coroutine FadeAlpha(float toAlpha, float duration, EasingType easingType)
    {
    	label.FadeAlpha(toAlpha, duration, easingType);
        return StartCoroutine( DoFadeAlpha(toAlpha, duration, easingType));
    }
			
    private IEnumerator DoFadeAlpha(float toAlpha, float duration, EasingType easingType)
    {

		float initAlpha = alpha;
    	
    	Timer t = new Timer(duration);
    	while(t)
    	{
    		// Interpolates from the alpha at the start, so a fade can start from any value. The
    		// final assignment sets the exact target once the timer ends.
    		alpha = Mathf.Lerp(initAlpha, toAlpha, EasingFunction.Create(easingType).Ease(t.progress));
    		yield return null;
    	}
    	alpha = toAlpha;
    }
}
