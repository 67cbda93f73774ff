using UnityEngine;

/// <summary>
/// On Screen Display Text Field displayed as a basic rectasngle
/// with text... supports mouse hovering and clicking
/// </summary>
public class OnGUITextField : OnGUIElement
{
	public string text;
	public bool localized;
	public int charLimit = 50;
	
	public GUISkin fieldStyle;

	private string prevText;
	protected string initText;

	/// <summary>
	/// OnGUI currently doesn't support the use of 
	/// Masks or Tweening on this. However, supporting
	/// this should not be too difficult.
	/// </summary>
	public override void Draw ()
	{
		// initText doubles as a first-draw flag and as placeholder text that is cleared on focus
		// and restored when empty.
		if(initText == null)
		{
			initText = localized ? Localization.Translate(text) : text;
			text = initText;
			prevText = initText;
		}
		
		GUI.depth = guiDepth;

		Rect linRect = Master2D.Rectangle(elementId);
		var operateRect = linRect;

		var lastColor = GUI.color;
		var initColor = lastColor;
		var lastMatrix = GUI.matrix;
		var old = lastMatrix;

		lastColor.a = alpha;
		GUI.color = lastColor;
		
		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), Math.Center(linRect));
		GUIUtility.RotateAroundPivot(rotation, Math.Center(linRect));
		
		GUI.skin = fieldStyle;
		var eventType = Event.current.type;
		text = GUI.TextField(operateRect, text, fieldStyle.textField);

		// An edit that pushes the text past charLimit is rolled back to the previous text, so
		// pasting an over-long string discards the whole paste.
		if(prevText != text)
		{
			if(text.Length <= charLimit)
			{
				OnTextChanged();
			}
			else
			{
				// reset because length exeeds limit
				text = prevText;
			}
		}

		prevText = text;

		// Clicking inside clears the placeholder; clicking elsewhere with empty text puts it back.
		// prevText is synced so this is not treated as a user edit.
		if(eventType == EventType.MouseDown)
		{
			if(operateRect.Contains( TextUtils.guiMousePos) )
			{
				if(text == initText)
				{
					text = string.Empty;
				}
			}
			else if(text == string.Empty)
			{
				text = initText;
			}

			prevText = text;
		}
		
		GUI.color = initColor;
		GUI.matrix = old;
	}

	public virtual void OnTextChanged()
	{
	}
}
