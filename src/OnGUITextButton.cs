/*
 * An OnGUI button that draws a background texture and a label in the rectangle Master2D returns
 * for its elementId. The background and the text colour change between normal, hover and pressed
 * states. Draw runs once per GUI event. It saves the GUI colour and matrix, applies alpha, scale
 * and rotation about the rect centre, and restores both at the end. A mouse-down inside the button
 * calls OnClick, which debounces the click and then calls the overridable Click. wasClicked is
 * true from an accepted click until the next Draw pass that is not a mouse-down inside the button.
 */
using UnityEngine;

/// <summary>
/// On Screen Text Button displayed as rectasngle
/// with text, backround sounds... 
/// </summary>
public class OnGUITextButton : OnGUIElement
{
	public Texture2D normalBackground;
	public Texture2D hoverBackground;
	public Texture2D clickBackground;

	private Texture2D buttonBackground;
	
	public string label;
	public bool localized;
	
	public Vector2 labelOffset;
	public GUIStyleAsset buttonStyle;
	
	public AudioAsset clickSound;
	public AudioAsset hoverSound;

	/// <summary>
	/// Time of the last mouse-down that passed the debounce, whether or not the click fired.
	/// </summary>
	protected float clickTime;

	/// <summary>
	/// Set by an accepted click and cleared by any mouseUp event. While it is set, further
	/// mouse-downs and the hover background are suppressed.
	/// </summary>
	private bool isClicked;

	private string textLabel;
	
	private bool _wasClicked;
	public bool wasClicked { get { return _wasClicked; } }
	
	private GUIStyle guiStyle;

	/// <summary>
	/// Lets the hover sound play once each time the pointer enters the button, and re-arms when it
	/// leaves.
	/// </summary>
	private bool playHoverSound = true;

	protected virtual void Start()
	{
		guiStyle = buttonStyle.guiStyle;
	}

	/// <summary>
	/// OnGUI currently doesn't support the use of 
	/// Masks or Tweening on this. However, supporting
	/// this should not be too difficult.
	/// </summary>
	public override void Draw ()
	{
		GUI.depth = guiDepth;

		if(textLabel == null)
		{
			// The label is resolved only on the first Draw, so later changes to label or localized
			// are not picked up.
			textLabel = localized ? Localization.Translate(label) : label;
		}

		var linRect = Master2D.Rectangle(elementId);
		var operateRect = linRect;
		
		var lastColor = GUI.color;
		var initColor = lastColor;
		var lastMatrix = GUI.matrix;
		
		lastColor.a = alpha;
		GUI.color = lastColor;
		
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), Math.Center(linRect));
		GUIUtility.RotateAroundPivot(rotation, Math.Center(linRect));

		var mousePos = TextUtils.guiMousePos;
		var mouseInside = operateRect.Contains(mousePos);

		// Hover Mode
		if(mouseInside && GUI.enabled)
		{
			if(hoverBackground != null && !isClicked)
			{
				buttonBackground = hoverBackground;
			}

			// The label is drawn with the style's normal state, so the hover colour is copied into
			// it.
			guiStyle.normal.textColor = guiStyle.hover.textColor;
		
			if(playHoverSound && hoverSound != null)
			{
				playHoverSound = false;
				AudioPlayer.Blast(hoverSound);
			}
			
			if(Event.current.type == EventType.mouseDown && !isClicked)
			{
				// Consuming the event keeps other controls from handling the same mouse-down.
				Event.current.Use();

				if(clickBackground != null)
				{
					buttonBackground = clickBackground;
				}
	
				OnClick();
			}
			else
			{
				_wasClicked = false;
			}
		}
		// Normal Mode
		else
		{
			_wasClicked = false;

			playHoverSound = true;
		
			// In normal mode the active text colour serves as the resting colour.
			guiStyle.normal.textColor = guiStyle.active.textColor;

			if(normalBackground != null)
			{
				buttonBackground = normalBackground;
			}
		}
		
		if(Event.current.type == EventType.mouseUp)
		{
			isClicked = false;
		}

		if(buttonBackground != null)
		{
			var backgroundRect = linRect;
			// The background is drawn at the texture's own pixel size from the rect's top-left
			// corner, not stretched to the rect.
			backgroundRect.width = buttonBackground.width;
			backgroundRect.height = buttonBackground.height;

			var tmpColor = GUI.color;

			// When GUI is disabled the background is darkened to gray.
			GUI.color = tmpColor * (GUI.enabled 
				?  Color.white 
				:  Color.gray);

			GUI.DrawTexture(backgroundRect, buttonBackground);

			GUI.color = tmpColor;
		}
	
		/* Text */

		var textRect = rect;
		// The label starts from the element's rect field, not the Master2D rectangle, and is
		// shifted by labelOffset.
		textRect.x += labelOffset.x;
		textRect.y += labelOffset.y;
		
		ButtonUtils.Label(textRect, textLabel, guiStyle, scale, alpha, rotation);
		
		GUI.color = initColor;
		GUI.matrix = lastMatrix;
	}
	
	public virtual void OnClick()
	{
		// This is a 0.2 s debounce. Mouse-downs at 1.00 s and 1.15 s: the second is ignored and
		// clickTime stays at 1.00. A mouse-down at 1.25 s passes.
		if(Time.time - clickTime > 0.2f)
		{
			// A fully transparent button uses up the debounce window without registering a click.
			if(alpha > 0.0f)
			{
				_wasClicked = true;
				isClicked = true;

				if(clickSound != null)
				{
					AudioPlayer.Blast(clickSound);
				}
					
				Click();
			}

			clickTime = Time.time;
		}
	}

	protected virtual void Click()
	{
	}
}
