/*
 * Draws a partly filled stat bar by clipping a full-size texture through a GUI scroll view.
 * SimpleStatBar shrinks the visible area by statPercentage along one axis. For right and down, it
 * also shifts both the view and the scroll offset so the texture stays still while the kept part
 * sits at the far end. emptySkin is built once, lazily, with its scrollbar styles set to none so
 * no scrollbars appear.
 */
using UnityEngine;

public static class Stats
{
	private static GUISkin _empty = null;

	private static	GUISkin emptySkin
	{
		get
		{
			// The skin is built once, from whichever skin is active at first use.
			if( _empty == null )
			{
				_empty = GUI.skin;
				_empty.customStyles = new GUIStyle[3];

				GUIStyle newStyle = new GUIStyle(GUIStyle.none);

				newStyle.name = "verticalscrollbardownbuttonthumb";
				_empty.customStyles[0] = newStyle;

				newStyle = new GUIStyle(GUIStyle.none);
				newStyle.name = "verticalscrollbardownbuttonupbutton";
				_empty.customStyles[1] = newStyle;

				newStyle = new GUIStyle(GUIStyle.none);
				newStyle.name = "verticalscrollbardownbuttonthumb";
				_empty.customStyles[2] = newStyle;

				newStyle = new GUIStyle(GUIStyle.none);
				newStyle.name = "verticalscrollbardownbuttondownbutton";
				_empty.customStyles[2] = newStyle;

				_empty.verticalScrollbar = GUIStyle.none;
				_empty.verticalScrollbarThumb = GUIStyle.none;
				_empty.verticalScrollbarUpButton = GUIStyle.none;
				_empty.verticalScrollbarDownButton = GUIStyle.none;
			}

			return _empty;
		}
	}

	public enum DrainDirection
	{
		up,
		down,
		left,
		right,
	}
	
	public static void SimpleStatBar(Rect bar, Texture barTexture, float statPercentage, DrainDirection dir)
	{
		Rect visibleArea = bar;
		Vector2 offset = Vector2.zero;

		switch(dir)
		{
			case DrainDirection.right:

				// Example: width 200 and 0.75 give x += 50, offset.x = 50 and width 150. The right
				// 150 pixels stay visible and the left 50 are drained.
				visibleArea.x += visibleArea.width*(1.0f-statPercentage);
				offset.x += visibleArea.width*(1.0f-statPercentage);
				visibleArea.width *= statPercentage;

				break;
				
			case DrainDirection.left:
				// The left part is kept and the bar empties toward the left edge.
				visibleArea.width *= statPercentage;

				break;

			case DrainDirection.down:

				visibleArea.y += visibleArea.height*(1.0f-statPercentage);
				offset.y += visibleArea.height*(1.0f-statPercentage);
				visibleArea.height *= statPercentage;

				break;
				
			case DrainDirection.up:
				visibleArea.height *= statPercentage;

				break;
		}

		// The bar becomes the content rect in the scroll view's local coordinates, starting at its
		// origin.
		bar.x = 0;
		bar.y = 0;

		GUI.skin = emptySkin;
		
		if(dir == DrainDirection.down || dir == DrainDirection.up)
		{
			GUI.BeginScrollView(visibleArea, offset, bar);
		}
		else
		{
			// The horizontal case passes GUIStyle.none for both scrollbars explicitly.
			GUI.BeginScrollView(visibleArea, offset, bar, GUIStyle.none, GUIStyle.none);
		}
		
		GUI.DrawTexture(bar, (Texture2D)barTexture);
		
		GUI.EndScrollView();
	}
}
