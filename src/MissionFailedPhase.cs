/*
 * Full-screen game-over phase. On activation it raises the mission-failed event, waits two
 * seconds, asks for the HUD to be turned off and fades in a background over 1.4 seconds. OnGUI
 * then draws the title, fail text, reload buttons and external link buttons with confirmation
 * popups. It registers with the MouseLock at start and reports isActive as whether the phase is
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionFailedPhase : LevelPhase, MouseLock.MouseElement
{
	private GUIStyleList _guiStyleList;
	private GUIStyleList guiStyleList
	{
		get
		{
			if (_guiStyleList == null)
				_guiStyleList = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList");

			return _guiStyleList;
		}
	}

	GUIStyle titleStyle;
	GUIStyle smallTitleStyle;
	GUIStyle buttonStyle;
	GUIStyle linkButtonStyle;
	GUIStyle textStyle;
	GUIStyle linkBandStyle;
	GUIStyle popupBackground;
	GUIStyle popupText;
	bool ready;
	
	public Texture2D bg;
	public Texture2D exclamationIcon;
	public AudioAsset clickSound;
	public AudioAsset hoverSound;

	/// <summary>
	/// Localization key for the subtitle; it is translated and upper-cased when drawn.
	/// </summary>
	public string failText = string.Empty;

	protected MouseLock _mouseLock;
	protected MouseLock mouseLock
	{
		get
		{
			if (_mouseLock == null)
				_mouseLock = Hierarchy.GetComponentWithTag<MouseLock>("Input");
			
			return _mouseLock;
		}
	}

	void Start()
	{
		mouseLock.RegisterElement(this);
		titleStyle = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["PauseTitleStyle"].guiStyle;
		smallTitleStyle = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["PauseSmallTitleStyle"].guiStyle;
		buttonStyle = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["PauseMenuButtonStyle"].guiStyle;
		textStyle = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["PauseTextStyle"].guiStyle;
		
		//-- taken from character selection
		linkBandStyle = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["LinksWindowStyle"].guiStyle;
		linkButtonStyle = Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["DialogButtonStyle"].guiStyle;
	}
	
	public override void OnActivate()
	{
		base.OnActivate ();
		GameEvents.OnMissionFailed();
		StartCoroutine("WaitAndStop");
	}
	
	public bool isActive
	{
		get	{ return running; }
	}
	
	protected bool done = false;
	/// <summary>
	/// Background opacity from 0 to 1, driven by FadeIn; the menu contents are drawn only once it
	/// reaches 1.
	/// </summary>
	float show = 0f;
	protected bool fadingOut = false;

	/// <summary>
	/// The two-second Timer is polled every frame, then the fade starts and the HUD alpha manager
	/// is asked for Off mode, with this phase as the requester.
	/// </summary>
	protected IEnumerator WaitAndStop()
	{
		Timer t = new Timer(2f);
		while(t) yield return null;

		StartCoroutine("FadeIn");

		Hierarchy.GetComponentWithTag<GameHUDAlphaManager>("HUD").RequestMode(this, HudAlphaManager.Mode.Off);
	}
	
	protected void OnGUI()
	{
		if (running)
		{
			// A lower GUI depth draws on top of GUI with higher depth, so this overlay covers
			// other OnGUI output.
			GUI.depth = -901;
			GUI.color = new Color(1,1,1, show);
			GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), bg);
			GUI.color = Color.white;

			// Nothing interactive is drawn until the fade finishes, so the buttons can't be
			// clicked during the 1.4-second fade.
			if(show >= 1)
			{

				GUI.Label(Master2D.Rectangle("PAUSE_TITLE"), Localization.Translate("game_over_title").ToStickyUpper(), titleStyle);
				GUI.Label(Master2D.Rectangle("GAME_OVER_SUB_TITLE"), Localization.Translate(failText).ToStickyUpper(), smallTitleStyle);
			

			
				GUI.Label(Master2D.Rectangle("PAUSE_LINK_BAND"), string.Empty, linkBandStyle);
				GUI.Label(Master2D.Rectangle("PAUSE_LINK_HELP"), Localization.Translate("link_help").ToStickyUpper(), textStyle);
				
				GUI.DrawTexture(Master2D.Rectangle("PAUSE_LINK_GAME_LOGO"), Localization.GetImage("game", "game_logo_pausescreen"));
				GUI.DrawTexture(Master2D.Rectangle("PAUSE_LINK_MOBILE_LOGO"), Localization.GetImage("game", "mobile_logo_pausescreen"));
				GUI.DrawTexture(Master2D.Rectangle("PAUSE_LINK_QUALCOMM"), Localization.GetImage("game", "qualcomm_logo"));
			
				// Each button plays the click sound and asks the tagged LevelReloader to reload,
				// passing a scene name for the first two buttons and null for try again.
				if (GUI.Button(Master2D.Rectangle("GAME_OVER_TO_SIMULATOR"), Localization.Translate("to_simulator_button").ToStickyUpper(), buttonStyle))
				{
					AudioPlayer.Blast(clickSound);
					Hierarchy.GetComponentWithTag<LevelReloader>("LevelReloader").Reload("MysticalSpace");
				}
				if (GUI.Button (Master2D.Rectangle("GAME_OVER_TO_SHATTERDOME"), Localization.Translate("to_shatterdome_button").ToStickyUpper(), buttonStyle))
				{
					AudioPlayer.Blast(clickSound);
					Hierarchy.GetComponentWithTag<LevelReloader>("LevelReloader").Reload("Shatterdome");
				}	
				if (GUI.Button (Master2D.Rectangle("GAME_OVER_BUTTON_3"), Localization.Translate("try_again").ToStickyUpper(), buttonStyle))
				{
					AudioPlayer.Blast(clickSound);
					Hierarchy.GetComponentWithTag<LevelReloader>("LevelReloader").Reload(null);
				}
			
				// Link buttons only open a confirmation popup with the URL; the first two URLs
				// come from ParameterGetter, the third from the Links localization sheet.
				if (GUI.Button(Master2D.Rectangle("PAUSE_LINK_MOBILE_VISIT"), Localization.Translate("pause_visit_button").ToStickyUpper(), linkButtonStyle))
				{
					ConfirmationPopup.ShowURLPopup(exclamationIcon, ParameterGetter.GetParameter("mobile_url"), "external_link_query_mobilegame", clickSound);
				}
				if (GUI.Button(Master2D.Rectangle("PAUSE_LINK_GAME_VISIT"), Localization.Translate("pause_visit_button").ToStickyUpper(), linkButtonStyle))
				{
					ConfirmationPopup.ShowURLPopup(exclamationIcon, ParameterGetter.GetParameter("videogame_url"), "external_link_query_videogame", clickSound);
				}
				if (GUI.Button(Master2D.Rectangle("PAUSE_LINK_QUALCOMM_VISIT"), Localization.Translate("pause_visit_button").ToStickyUpper(), linkButtonStyle))
				{
					ConfirmationPopup.ShowURLPopup(exclamationIcon, Localization.TranslateSheet("Links", "qualcomm_url"), "external_link_query_qualcomm", clickSound); 
				}
				
				// Drawn after the buttons each frame so the popup appears over them.
				ConfirmationPopup.Draw();
			}

		}
	}
	
	/// <summary>
	/// Interpolates from the current show value, so a restarted fade continues from where it is;
	/// the final assignment sets exactly 1 regardless of frame timing.
	/// </summary>
	protected IEnumerator FadeIn()
	{
		float from = show, to = 1f;
		
		Timer t = new Timer(1.4f, true);
		while(t)
		{
			show = Mathf.Lerp(from, to, t.progress);
			yield return null;
			
		}
		
		show = to;
	}
	
}
