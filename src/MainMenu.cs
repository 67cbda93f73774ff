using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Responsible for all the logic on the main menu. initializes 2D GUI
/// </summary>
public class MainMenu : MonoBehaviour, MouseLock.MouseElement
{
	public Texture2D 				background;				// the background image
	public Texture2D				exclamationIcon;

	public GUIStyleAsset			buttonStyle;			// style for our buttons

	public GameObject 				destroyRoot;			// transition area
	private float 					angle = 0f;				// loading icon angle
	public Texture2D 				loadingIcon;

	public AudioAsset				clickSound;
	public bool						isActive { get; private set; }

	public PlayMusic music;


	private bool loading = true;
	private bool exiting = false;

	IEnumerator Start()
	{
		isActive = true;
		      
		// Starts fully faded out so the loading spinner is drawn over a black screen.
		FaderOnGUI.Maxxed();

		// In a streamed web build the scene must finish downloading before it can be loaded.
		while (!Application.CanStreamedLevelBeLoaded("_AdditiveMenuComponents"))
		{
			yield return null;
		}

		yield return Application.LoadLevelAdditiveAsync("_AdditiveMenuComponents");

		// Waits one more frame so the added scene's objects have run Awake before the ready check.
		yield return null;
		yield return LevelInitialization.WaitUntilReady();

		Hierarchy.GetComponentWithTag<MouseLock>("Input").RegisterElement(this);
		loading = false;

		FaderOnGUI.FadeIn(0.4f);
		
		music.Play();
		GameEvents.OnMainMenu();
	}

	void OnGUI()
	{
		if(loading)
		{
			// Large negative depth draws the spinner above all other GUI.
			GUI.depth = -10001;
			if (Event.current.type == EventType.Repaint)
				angle += Time.deltaTime * 100.0f;
			Rect loadingArea = new Rect
			(
				(Screen.width - loadingIcon.width) / 2.0f,
				(Screen.height - loadingIcon.height) / 2.0f,
				loadingIcon.width,
				loadingIcon.height
			);
			GUIUtility.RotateAroundPivot(angle, loadingArea.Center());
			GUI.DrawTexture(loadingArea, loadingIcon);
		}
		else
		{
			GUI.depth = 0;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background, ScaleMode.ScaleAndCrop);

			GUI.DrawTexture(Master2D.Rectangle("MOVIE_LOGO"), Localization.GetImage("game", "movie_logo"));
			GUI.DrawTexture(Master2D.Rectangle("GAME_LOGO"), Localization.GetImage("game", "game_logo"));

			// link to qualcom
			if (GUI.Button(Master2D.Rectangle("QUALCOMM"), Localization.GetImage("game", "qualcomm_logo"), GUIStyle.none))
			{
				ConfirmationPopup.ShowURLPopup(
					exclamationIcon,
					Localization.TranslateSheet("Links", "qualcomm_url"),
					"external_link_query_qualcomm", clickSound);
			}
			ConfirmationPopup.Draw();

			// don't show if not streamable.
			if (!Application.CanStreamedLevelBeLoaded("Shatterdome"))
				return;

			// play button
			if (GUI.Button(Master2D.Rectangle("PLAY_GAME"), Localization.Translate("play_game").ToStickyUpper(), buttonStyle.guiStyle) ||
				GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GUIStyle.none))
			{
				if (!exiting)
				{
					exiting = true;
					AudioPlayer.Blast(clickSound);
					StartCoroutine("FadeAndExit");
				}
			}
		}
	}

	IEnumerator FadeAndExit()
	{
		music.Stop();
		yield return FaderOnGUI.FadeOut(0.5f);

		// Input stops only after the fade; the exiting flag keeps more clicks in that half
		// second from starting FadeAndExit again.
		isActive = false;

		// disable myself (stop from getting input)
		enabled = false;

		// destroy myself
		Destroy(destroyRoot);

		Application.LoadLevelAdditive("Shatterdome");
	}
}
