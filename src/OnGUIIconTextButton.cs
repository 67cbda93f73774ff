/*
 * Draws a button made of a background texture, an icon and a text label inside a Master2D element.
 * Start splits that element into an icon cell and a text cell according to iconPosition, and it
 * must run before Draw because it sets the idle icon and style. Draw swaps the icon, background
 * and text colour on hover and calls OnClick on mouse down. OnClick applies a cooldown, sets
 * wasClicked and calls the overridable Click. Toggle switches the idle and hover icons between the
 * normal set and the active set.
 */
using UnityEngine;

public class OnGUIIconTextButton : OnGUIElement {
	/// <summary>
	/// Gets a value indicating whether this <see cref="OnGUIIconTextButton"/> was clicked.
	/// See OnClick.
	/// </summary>
	/// <value><c>true</c> if was clicked; otherwise, <c>false</c>.</value>
	public bool wasClicked{
		// Set by OnClick and cleared on the next Draw call that has no new press, so it reads true
		// only until that call.
		get{return _wasClicked;}
	}
	public Texture2D normalBackground;
	public Texture2D hoverBackground;
	public Texture2D clickBackground;

	public Texture2D normalIcon;
	public Texture2D hoverIcon;
	public float backgroundWidth = 1;

	public Texture2D activeIcon;
	public Texture2D activeHoverIcon;

	public IconPosition iconPosition;
	
	public string label;
	public bool localized;
	public TextAnchor textAnchor;

	public Vector2 iconOffset;
	public Vector2 labelOffset;

	public GUIStyleAsset buttonActiveStyle;
	public GUIStyleAsset buttonIdleStyle;

	public AudioAsset clickSound;
  public AudioAsset hoverSound;
  /// <summary>
  /// Lets the hover sound play once each time the pointer enters; Draw resets it when the pointer
  /// leaves.
  /// </summary>
  private bool playHoverSound = true;
	public bool toggled;
	

	protected bool _wasClicked;
	/// <summary>
	/// Set on a click and cleared on MouseUp, so one press fires at most one OnClick.
	/// </summary>
	protected bool isClicked;
	private string textLabel;
	private Texture2D icon;
	private Texture2D idleIcon;
	private Texture2D normalHoverIcon;
	private Texture2D buttonBackground;
	
	private int iconRow;
	private int iconColumn;
	private int textRow;
	private int textColumn;
	protected float clickTime;
	private GUIStyleAsset currentButtonStyle;
	private GUIStyle guiStyle;
	
	protected Vector2 initPos;
	
	protected virtual void Start () {
		idleIcon = normalIcon;
		icon = idleIcon;
		normalHoverIcon = hoverIcon;
		guiStyle = buttonIdleStyle.guiStyle;
		
		if(normalBackground != null) {
			buttonBackground = normalBackground;
		}
		
		Element2D e = Master2D.GetElement2D(elementId);
		Rect r = Master2D.Rectangle(elementId);
		switch(iconPosition) {
		case IconPosition.Left:
			e.tableSettings.columns = 2;
			// The list holds split points as fractions of the width; for example, a 32 px icon in
			// a 200 px element splits at 0.16, with the icon in column 0 and the text in column 1.
			e.tableSettings.columnWidths = new System.Collections.Generic.List<float>(new float[] {
				0,
				idleIcon.width / r.width,
				1
			});
			textColumn = 1;
			break;
		case IconPosition.Right:
			e.tableSettings.columns = 2;
			// Split at 1 minus the icon fraction, so the icon takes the last column (column 1) and
			// the text the first.
			e.tableSettings.columnWidths = new System.Collections.Generic.List<float>(new float[] {
				0,
				1 - idleIcon.width / r.width,
				1
			});
			iconColumn = 1;
			break;
		case IconPosition.Top:
			e.tableSettings.rows = 2;
			e.tableSettings.rowHeights = new System.Collections.Generic.List<float>(new float[] {
				0,
				idleIcon.height / r.height,
				1
			});
			textRow = 1;
			break;
		case IconPosition.Bottom:
			e.tableSettings.rows = 2;
			e.tableSettings.rowHeights = new System.Collections.Generic.List<float>(new float[] {
				0,
				1 - idleIcon.height / r.height,
				1
			});
			iconRow = 1;
			break;
		}
		
		SetStyle(buttonIdleStyle);
    Master2D.SubscribeToResolutionUpdates(this);
    initPos = new Vector2(Master2D.Rectangle(elementId).x, Master2D.Rectangle(elementId).y);
	}

	/// <summary>
	/// Sets the GUI style.
	/// </summary>
	/// <param name="guiStyle">GUI style asset</param>
	public void SetStyle(GUIStyleAsset guiStyle) {
		this.guiStyle = guiStyle.guiStyle;
	}
	
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="label">Label.</param>
	public void SetText(string label) {
		textLabel = label;
	}
	
	/// <summary>
	/// Draw the button.
	/// </summary>
	public override void Draw() {
		GUI.depth = guiDepth;
		// The label is resolved and translated once; text given through SetText is used as it is.
		if(textLabel == null){
			textLabel = localized ? Localization.Translate(label) : label;
		}
		
		Rect backgroundRect = Master2D.Rectangle(elementId);

		Color c = GUI.color;
		Color startColor = c;
		Matrix4x4 startMatrix = GUI.matrix;
		c.a = alpha;
		
		GUI.color = c;
		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), Math.Center(backgroundRect));
		GUIUtility.RotateAroundPivot(rotation, Math.Center(backgroundRect));
		bool hover = backgroundRect.Contains(TextUtils.guiMousePos);
		// Hover effects and clicks apply only while GUI is enabled.
		if(hover && GUI.enabled) {
			icon = hoverIcon != null ? hoverIcon : idleIcon;
			if(hoverBackground != null && !isClicked){
				buttonBackground = hoverBackground;
			}
			guiStyle.normal.textColor = guiStyle.hover.textColor;
			if(playHoverSound && hoverSound != null){
        playHoverSound = false;
        AudioPlayer.Blast(hoverSound);
      }
			if(Event.current.type == EventType.MouseDown && !isClicked){
				Event.current.Use();
				if(clickBackground != null) {
					buttonBackground = clickBackground;
				}
				OnClick();
			} else {
				_wasClicked = false;
			}
		} else {
			_wasClicked = false;
      playHoverSound = true;
			guiStyle.normal.textColor = guiStyle.active.textColor;
			if(normalBackground != null){
				buttonBackground = normalBackground;
			}
		}
		// Clearing on MouseUp re-arms the button for the next press.
		if(Event.current.type == EventType.MouseUp){
			isClicked = false;
		}
		
		if(buttonBackground != null) {
			Rect r = backgroundRect;
			// The background takes its texture's pixel size, with width scaled by backgroundWidth,
			// and is tinted gray when GUI is disabled.
			r.width = buttonBackground.width * backgroundWidth;
			r.height = buttonBackground.height;
			Color color = GUI.color;
			GUI.color = color * (GUI.enabled ? Color.white : Color.gray);
			GUI.DrawTexture(r, buttonBackground);
			GUI.color = color;
		}
		
		c.a = alpha;
		GUI.color = c;
		Rect iconRect = Master2D.Rectangle(elementId, iconColumn, iconRow);
		iconRect.width = icon.width;
		iconRect.height = icon.height;
		// The icon keeps its texture size and is centred across the background, vertically for
		// Left/Right and horizontally for Top/Bottom.
		if(iconPosition == IconPosition.Left || iconPosition == IconPosition.Right) {
			iconRect.center = new Vector2(iconRect.center.x, backgroundRect.center.y);
		} else {
			iconRect.center = new Vector2(backgroundRect.center.x, iconRect.center.y);
		}
		iconRect.x += iconOffset.x;
		iconRect.y += iconOffset.y;
		Color color2 = GUI.color;
		GUI.color = color2 * (GUI.enabled ? Color.white : Color.gray);
		GUI.DrawTexture(iconRect, icon);
		GUI.color = color2;
		
		guiStyle.alignment = textAnchor;
		Rect textRect = Master2D.Rectangle(elementId, textColumn, textRow);
		textRect.x += labelOffset.x;
		textRect.y += labelOffset.y;
		
		ButtonUtils.Label(textRect, textLabel, guiStyle, scale, alpha, rotation);
		// Resetting to the idle icon makes each Draw start without hover; restoring the matrix
		// undoes the scale and rotation applied above.
		icon = idleIcon;
		GUI.color = startColor;
		GUI.matrix = startMatrix;
	}
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	public virtual void OnClick() {
		// Presses within 0.2 s of the last one are ignored. A fully transparent button does not
		// fire, but it still restarts the cooldown.
		if(Time.time - clickTime > .2f) {
			if (alpha > 0) {
				_wasClicked = true;
				isClicked = true;
				if(clickSound != null) {
					AudioPlayer.Blast(clickSound);
				}
				Click();
			}
			clickTime = Time.time;
		}
	}
	
	/// <summary>
	/// Click function for subclasses to use.
	/// </summary>
	protected virtual void Click() {}
	
	/// <summary>
	/// Toggle the button to the given state.
	/// </summary>
	/// <param name="to">To.</param>
	public virtual void Toggle(bool to) {
		// Flips only when the state differs, so repeated calls with the same value do nothing.
		if(toggled != to) {
			Toggle();
		}
	}
	
	/// <summary>
	/// Toggle the button.
	/// </summary>
	public virtual void Toggle() {
		toggled = !toggled;
		// Icons swap only when both active icons are set; otherwise only the flag changes.
		if(activeIcon != null && activeHoverIcon != null) {
			idleIcon = toggled ? activeIcon : normalIcon;
			hoverIcon = toggled ? activeHoverIcon : normalHoverIcon;
		}
	}
	
	public virtual void OnResolutionChanged(){}
}
