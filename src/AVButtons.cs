/*
 * Draws three icon buttons that toggle audio, pause the game and toggle fullscreen, and tells the
 * mouse lock whether the cursor is over their shared area. Start finds the MouseLock by tag and
 * registers with it, and OnDestroy unregisters. The buttons take their alpha from the fadable
 * alpha, which GameHUDAlphaManager sets.
 */
using UnityEngine;

public class AVButtons : MonoBehaviour, IFadable, MouseLock.MouseElement {
	
	public Color hoverColor = Color.gray;
	
	public Texture2D icon_sound_on;
	public Texture2D icon_sound_off;
	public Texture2D pause_icon;
	public Texture2D fullscreen_icon;
	
	MouseLock mouseLock;
	
	public bool isActive
	{
		get
		{
			// Mouse coordinates start at the bottom-left but GUI rects start at the top-left, so y
			// is flipped. For example, mouse y 100 on a 600-pixel-high screen tests GUI y 500.
			Rect avButtonsRect = Master2D.Rectangle("AV_BUTTONS");
			return avButtonsRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}
	
	float _alpha;
	public float alpha {
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
		}
	}
	
	void Start()
	{
		mouseLock = Hierarchy.GetComponentWithTag<MouseLock>("Input");
		mouseLock.RegisterElement(this);
	}
	
	void OnGUI()
	{	
		// A lower depth draws on top of OnGUI scripts with higher depth values.
		GUI.depth = -1001;
		
		if (DrawButton(Master2D.Rectangle("AV_AUDIO"), AudioSettings.audioMode == AudioSettings.AudioMode.on ? icon_sound_on : icon_sound_off))
		{
			AudioSettings.ToggleAudio();
		}
		
		if (DrawButton(Master2D.Rectangle("AV_PAUSE"), pause_icon))
		{
			PauseScreen pause = Hierarchy.GetComponentWithTag<PauseScreen>("PauseScreen");
			pause.TogglePause();
		}
		
		if (DrawButton(Master2D.Rectangle("AV_FULLSCREEN"), fullscreen_icon))
		{
			FullScreen.ToggleFullScreen();
		}
	}
	
	bool DrawButton(Rect rect, Texture2D texture)
	{
		bool hover = rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		// A hovered button takes the hover colour's RGB and any other button is plain white. Both
		// keep the fade alpha, and the GUI.Button call below still handles clicks whatever the
		// tint.
		GUI.color = hover ? new Color(hoverColor.r, hoverColor.g, hoverColor.b, alpha) : new Color(1,1,1, alpha);
		
		return GUI.Button(rect, texture, GUIStyle.none);
	}
	
	void OnDestroy()
	{
		mouseLock.UnRegisterElement(this);
	}
}
