/*
 * Main menu screen. Activation disables the camera rig and mouse selection, initializes the
 * designs list, listens for a design ready to load, and sets the localized title image.
 * Deactivation clears the designs and stops listening. OnGUI draws the menu and starts a new
 * design when that button is clicked. LoadDesign forwards a ready design as the LoadDesign screen
 * event.
 */
using UnityEngine;

public class WelcomeScreen : InterfaceScreen {
	public GUIStyleAsset textStyle;
	
	public MainFrame mainFrame;
	
	public OnGUITexture mainTitle;
	public OnGUILabel frameTitle;
	
	public FullscreenBtn fullScreenBtn;
	public OnGUIIconTextButton newDesignBtn;
	public LogInOutBtn logoutBtn;
	public LogInOutBtn loginBtn;
	
	public GameObject cameraRoot;
	
	public DesignsManager designsManager;
	public MouseSelect mouseSelect;
	
	protected override void Activate() {
		cameraRoot.SetActive(false);
		
		mouseSelect.enabled = false;
		
		designsManager.Init();
		// Unsubscribed in Deactivate, so repeated visits to this screen do not stack handlers.
		designsManager.designReadyToLoad.Subscribe(LoadDesign);
		
		var image = Localization.GetImage("Images", "mainmenu_title");
		mainTitle.normalImage = image;

		GA.Settings.SetCustomArea("WelcomeScreen");
	}
	
	protected override void Deactivate() {
		designsManager.ClearDesigns();
		
		designsManager.designReadyToLoad.Unsubscribe(LoadDesign);
	}
	
	void OnGUI() {
		GUI.DrawTexture(Master2D.Rectangle("WELCOME_SCREEN"), Localization.GetImage("images", "mainmenu_background"));

		mainTitle.Draw();

		mainFrame.Draw();
		frameTitle.Draw();
		
		newDesignBtn.Draw();
		// Read right after Draw: a click left over from before this screen was deactivated would start a new design on return.
		if (newDesignBtn.wasClicked) {
			designsManager.NewDesign();
		}
		fullScreenBtn.Draw();
		
		// The saved-designs list and the login and logout buttons are disabled in the Windows and
		// macOS players.
		GUI.enabled = Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.OSXPlayer;
		designsManager.Draw();
		GUI.enabled = true;

		GUI.Label(Master2D.Rectangle("WELCOME_TEXT"), Localization.Translate("mainmenu_text"), textStyle.guiStyle);
		GUI.Label(Master2D.Rectangle("WELCOME_TEXT2"), Localization.Translate("mainmenu_text2"), textStyle.guiStyle);
		
		GUI.enabled = Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.OSXPlayer;
		if (SessionManager.instance.status == SessionManager.Status.LOGGED_OUT) {
			loginBtn.Draw();
		} else {
			logoutBtn.Draw();
		}
	}
	
	void LoadDesign() {
		SendEvent("LoadDesign");
	}
}
