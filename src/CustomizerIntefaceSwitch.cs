/*
 * Runs the customizer's top tab bar: it hides the tabs, loads the robot design, fades the UI in,
 * and only then lets the tabs switch screens. Activate resets the state and starts the LoadDesign
 * coroutine. That coroutine sets loadedDesign once loading is done, and Update, OnClick and OnGUI
 * check it before they react. OnClick changes the highlighted tab and sends the output's data
 * string as a switch event. A "Quit" output runs the save-or-quit path instead. ToggleGUI,
 * DoToggleGUI and DoFadeAll share the fading and barHidden flags, so the bar shows or hides with
 * one fade at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CustomizerIntefaceSwitch : InterfaceSwitch
{
	public float fadeDuration = 0.25f;
	public CustomizerRobotInterface robotInterface;
	public TabButtons tabButtons;
	public GameObject cameraRoot;
	public GUIStyleAsset loadStyle;
	public MouseSelect mouseSelect;
	public ToolsFrame toolFrameBack;
	public BodyPartsGrid partsGrid;
	public EffectsManager effectsManager;
	public DecalsManager decalsManager;
	public float loadingOffset;
	public MaterialPresets materialPresets;
	public OnGUITips constructTips;
	public SaveOnQuit savePrompt;
	public ZoomBar zoombar;
	public FullscreenBtn fullscreen;
    public ShareDesignScreen shareScreen;
	public Texture2D tipIcon;
	public Texture2D panIcon;
	public Texture2D rotateIcon;
	public GUIStyleAsset tipTextAsset;
	/// <summary>
	/// Panning is shown as available only while the zoom bar's camera allows zoom and is zoomed in
	/// past zero.
	/// </summary>
	private bool canPan { get { return zoombar.camZoom.allowZoom && zoombar.camZoom.zoom > 0; } }

	private bool loadedDesign = false;
	private bool barHidden = false;
	private bool fading = false;
	private int activeScreen = 0;
	private float loadAlpha;
	private CustomizerEvents appEvents;


	void Start()
	{
		appEvents = Hierarchy.GetComponentWithTag<CustomizerEvents>();
		appEvents.toggleGUI.Subscribe(ToggleGUI);
	}


	/// <summary>
	/// Starts every tab fully transparent, so nothing appears until LoadDesign fades the bar in
	/// after loading.
	/// </summary>
	protected override void Activate()
	{
		tabButtons.tabBar.alpha = 0;
		for( int i = 0; i < tabButtons.buttons.Count; ++i )
		{
			tabButtons.buttons[i].alpha = 0;
		}

		// Stays on while loading in the background; LoadDesign sets it back to false when it
		// finishes.
		Application.runInBackground = true;
		loadedDesign = false;
		loadAlpha = 1.0f;
		FaderOnGUI.instance.FADE_DEPTH = 0;
		FaderOnGUI.Maxxed();
		
		base.Activate();
		StartCoroutine("LoadDesign");

		// find default screen
		for( int i = 0; i < outputs.Count; ++i )
			if( outputs[i].GetDataString() == defaultSlotName )
				activeScreen = i;
		
		// Puts numbers on the tab labels, e.g. index 0 with the label "Construct" becomes " 1. "
		// plus the translated text. Tabs with an empty label keep their current text.
		for( int i = 0; i < tabButtons.buttons.Count; ++i )
		{
			string localizedText = tabButtons.buttons[i].localized ? 
				Localization.Translate(tabButtons.buttons[i].label) : tabButtons.buttons[i].label;
			
			string newLabel = null;
			if(!string.IsNullOrEmpty(tabButtons.buttons[i].label)){
				newLabel = " " + (i+1) + ". " + localizedText;
				tabButtons.buttons[i].SetText(newLabel);
			}
		}
		
		fullscreen.draw = true;
	}
	
	
	protected override void Deactivate()
	{
		toolFrameBack.alpha = 0;
		partsGrid.alpha = 0;
		decalsManager.decalsGrid.alpha = 0;
		effectsManager.effectsGrid.alpha = 0;

		base.Deactivate();
		fullscreen.draw = false;
	}


	/// <summary>
	/// Waits for the design to load, fades the loading title out over 0.5 s, then fades the screen
	/// in. It then runs the camera's off-axis animation when a CameraOffAxis is present, and fades
	/// in the bar and tool frame. Only after that are the grids started and input allowed through
	/// loadedDesign.
	/// </summary>
	private IEnumerator LoadDesign()
	{
		yield return robotInterface.LoadDesign();
		
		Timer t = new Timer(0.5f);
		while(t)
		{
			loadAlpha = Mathf.Lerp(1.0f, 0.0f, t.progress );
			yield return null;
		}
		loadAlpha = 0.0f;

		yield return FaderOnGUI.FadeIn();
		CameraOffAxis coa = cameraRoot.GetComponent<CameraOffAxis>();
		cameraRoot.SetActive(true);
		if(coa != null)
			yield return cameraRoot.GetComponent<CameraOffAxis>().AnimateOffAxis(0.5f);
		FadeAll(1);
		yield return toolFrameBack.FadeAlpha(1,0.25f, EasingType.easeOut);

		SetDefaultMaterial();

		partsGrid.Init();
		effectsManager.Init();
		decalsManager.Init();
		constructTips.ShowTips();

		mouseSelect.enabled = true;
		loadedDesign = true;
		Application.runInBackground = false;

		GA.API.Design.NewEvent("DesignLoaded");
	}


	/// <summary>
	/// Adds the loaded design's own reflection and specular colours as one more preset at the end
	/// of the list, then applies the default preset to the robot's shader.
	/// </summary>
	private void SetDefaultMaterial()
	{
		var material = new MaterialParameters(robotInterface.handle.shaderSettings.reflectionColor,
		                                      robotInterface.handle.shaderSettings.specular1);

		materialPresets.presets.Add(material);

		robotInterface.handle.shaderSettings.reflectionColor = materialPresets.presets[materialPresets.defaultPreset].reflectionColor;
		robotInterface.handle.shaderSettings.specular1 = materialPresets.presets[materialPresets.defaultPreset].specularColor;
	}


	void Update()
	{
		for( int i = 0; i < tabButtons.buttons.Count; ++i)
		{
			// Clicks are ignored until the design has finished loading.
			if( tabButtons.buttons[i].wasClicked && loadedDesign )
				OnClick(i);
		}
	}


	void OnGUI()
	{
		GUI.depth = -1;
		if( !barHidden )
		{
			tabButtons.tabBar.Draw();

			if( !loadedDesign )
			{
				var color = GUI.color;
				var oldColor = color;
				color.a = loadAlpha;
				GUI.color = color;
				
				var rect = Master2D.Rectangle("LOADINGDESIGN_TITLE");
				rect.center = new Vector2(UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.5f);
				
				Master2D.SetRectangle("LOADINGDESIGN_TITLE",rect);
				
				TextUtils.Label(Master2D.Rectangle("LOADINGDESIGN_TITLE"), 
				                Localization.Translate("main_loading"), loadStyle);

				GUI.color = oldColor;
			}
			else
			{
				// On screens wider than 1400 px the tips move left by 11% of the width, e.g. 1920
				// px gives an offset of -211.2.
				Vector2 offset = new Vector2(UnityEngine.Screen.width > 1400 ?
				                             -(UnityEngine.Screen.width * 0.11f) : 0, 0);
				GUI.DrawTexture(Master2D.Rectangle("MOVE_TIP", offset), tipIcon);
				GUI.DrawTexture(Master2D.Rectangle("MOVE_ROTATE_ICON", offset), rotateIcon);
				GUI.Label(Master2D.Rectangle("MOVE_ROTATE_TEXT", offset), Localization.Translate("rotate_tip"), tipTextAsset.guiStyle);
				var color = GUI.color;
				// Grey marks the pan tip as unavailable while canPan is false.
				GUI.color = canPan ? Color.white : Color.gray;
				GUI.DrawTexture(Master2D.Rectangle("MOVE_PAN_ICON", offset), panIcon);
				GUI.Label(Master2D.Rectangle("MOVE_PAN_TEXT", offset), Localization.Translate("pan_tip"), tipTextAsset.guiStyle);
				GUI.color = color;
				if(!shareScreen.active)
					zoombar.Draw();
			}
			
			for( int i = 0; i < tabButtons.buttons.Count; ++i )
			{
				tabButtons.buttons[i].Draw();

				// While a fade runs, the buttons keep the alpha the fade gives them. Otherwise
				// hovered tabs draw at 0.9, others at 0.75, and the active tab at 1 with its
				// active style.
				if( !fading && loadedDesign )
				{
					if( Master2D.Rectangle(tabButtons.buttons[i].elementId).Contains(TextUtils.guiMousePos) )
					{
						tabButtons.buttons[i].alpha = 0.9f;
					}
					else
					{
						tabButtons.buttons[i].alpha = 0.75f;
					}
					
					if( i == activeScreen && loadedDesign )
					{
						tabButtons.buttons[i].alpha = 1.0f;
						tabButtons.buttons[i].SetStyle( tabButtons.buttons[i].buttonActiveStyle );
					}
				}
			}
		}
	}


	private void OnClick(int button)
	{
		// Quit leaves the active tab unchanged and goes through the save check instead of a screen
		// switch.
		if(outputs[button].GetDataString() == "Quit")
		{
			SaveAndQuit();
			return;
		}
		tabButtons.buttons[activeScreen].SetStyle(tabButtons.buttons[activeScreen].buttonIdleStyle);
		activeScreen = button;
		tabButtons.buttons[button].alpha = 1.0f;
		tabButtons.buttons[button].SetStyle(tabButtons.buttons[button].buttonActiveStyle);
		
		if(outputs[button].GetDataString() == "Construct")
		{
			// Mouse selection of robot parts is on only for the Construct screen.
			mouseSelect.enabled = true;
		}
		else
		{
			mouseSelect.enabled = false;
		}
		SendSwitchEvent(outputs[button].GetDataString());
	}

	private void SaveAndQuit()
	{
		// An unsaved design opens the save prompt instead of quitting. JustQuit skips this check.
		if(robotInterface.currentDesignSaved)
		{
			Destroy(robotInterface.handle.gameObject);
			SendEvent("Quit");
		}
		else
		{
			savePrompt.Activate();
		}
	}

	public void JustQuit(){
		Destroy(robotInterface.handle.gameObject);
		SendEvent("Quit");
	}

	void ToggleGUI()
	{
		// The fading flag blocks new toggles until DoToggleGUI finishes and clears it.
		if(!fading)
		{
			fading = true;
			StopCoroutine("FadeAll");
			StopCoroutine("DoToggleGUI");
			StartCoroutine("DoToggleGUI");
		}
	}


	IEnumerator DoToggleGUI()
	{
		// When showing, barHidden is cleared first so the bar is drawn during the fade-in. When
		// hiding, it is set only after the fade-out, so the fade stays visible.
		if(barHidden){
			barHidden = false;
			yield return FadeAll(1f);
		}else{
			yield return FadeAll(0f);
			barHidden = true;
		}
		fading = false;
		yield return null;
	}


    /// <summary>
    /// Restarts DoFadeAll by its string name, so a newer fade cancels one still running.
    /// </summary>
    public Coroutine FadeAll(float alpha)
    {
        StopCoroutine("DoFadeAll");
        return StartCoroutine("DoFadeAll", alpha);
    }
    
    
    IEnumerator DoFadeAll(float alpha)
    {
        // Fading down eases in and fading up eases out. The buttons and the fullscreen button fade
        // at the same time, and only the tab bar's fade is awaited.
        EasingType easeType = alpha < 1 ? EasingType.easeIn : EasingType.easeOut;
        foreach(var button in tabButtons.buttons)
        {
        	button.FadeAlpha(alpha, fadeDuration, easeType);
        }
        fullscreen.FadeAlpha(alpha, fadeDuration, easeType);
        yield return tabButtons.tabBar.FadeAlpha(alpha, fadeDuration, easeType);
    }
    
    
}
