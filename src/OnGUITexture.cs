/*
 * Draws a texture in its Master2D rectangle with alpha, scale and rotation applied, and can act as
 * a toggle button. In button mode it tests the mouse against the rect and plays a hover sound once
 * per entry. While hovered it draws hoverImage, or else the normal or inactive image with an
 * optional tint. A mouse-down there calls OnClick, which flips the active state that chooses
 * normalImage or inactiveImage. The GUI colour and matrix are restored after drawing.
 */
using UnityEngine;

/// <summary>
/// On Screen Texture or button.
/// </summary>
public class OnGUITexture : OnGUIElement
{
	private bool _wasClicked;

	public bool wasClicked { get { return _wasClicked; } }
	
	public Texture2D normalImage;
	public bool isButton;
	
	public Texture2D hoverImage;
	public Texture2D inactiveImage;
	
	public bool useHoverColor;
	public Color hoverColor;

	public ScaleMode scaleMode;

	private bool active = true;
	
	public AudioAsset clickSound;
	public AudioAsset hoverSound;

	private bool playHoverSound = true;

	protected virtual void Start()
	{
	}

	/// <summary>
	/// OnGUI currently doesn't support the use of 
	/// Masks or Tweening on this. However, supporting
	/// this should not be too difficult.
	/// </summary>
	public override void Draw ()
	{
		GUI.depth = guiDepth;
	
		var linRect = Master2D.Rectangle(elementId);
		var operateRect = linRect;
		
		var lastColor = GUI.color;
		var initColor = lastColor;
		var lastMatrix = GUI.matrix;
		var old = lastMatrix;
		
		lastColor.a = alpha;
		GUI.color = lastColor;
		
		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), Math.Center(linRect));
		GUIUtility.RotateAroundPivot(rotation, Math.Center(linRect));
		
		if(isButton)
		{
			// Input.mousePosition has its origin at the bottom-left and GUI at the top-left, so y
			// is flipped. On a 600-pixel-high screen, a mouse y of 100 becomes 500.
			var mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

			var mouseInside = operateRect.Contains(mousePos);

			if(mouseInside)
			{
				if(playHoverSound && hoverSound != null)
				{
					playHoverSound = false;
					AudioPlayer.Blast(hoverSound);
				}

				if(Event.current.type == EventType.mouseDown)
				{
					// There is no debounce and the event is not consumed, so each mouse-down
					// inside the rect toggles the state.
					OnClick();
				}
				else
				{
					_wasClicked = false;
				}

				if(hoverImage != null)
				{
					// hoverImage is stretched to the rect, ignoring scaleMode and the active
					// state.
					GUI.DrawTexture(operateRect, 
							hoverImage);
				}
				else
				{
					if(useHoverColor)
					{
						// The tint takes the element's alpha, so fading still applies while
						// hovered.
						hoverColor.a = alpha;
						GUI.color = hoverColor;
					}

					GUI.DrawTexture(operateRect, 
							active ? normalImage : inactiveImage, scaleMode);
				}
			}
			else
			{
				playHoverSound = true;
				_wasClicked = false;

				GUI.DrawTexture(operateRect, 
							active ? normalImage : inactiveImage, scaleMode);
			}
		}
		else
		{
			GUI.DrawTexture(operateRect, normalImage, scaleMode);
		}
		
		GUI.color = initColor;
		GUI.matrix = old;
	}

	public virtual void OnClick()
	{
		_wasClicked = true;
		// Each click switches between normalImage and inactiveImage.
		active = !active;

		if(clickSound != null)
		{
			AudioPlayer.Blast(clickSound);
		}
	}
}
