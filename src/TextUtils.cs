/*
 * Draws labels with a soft shadow. The font size is scaled to the screen width, the text is drawn
 * five times in half-transparent black at offsets that grow with the font size, then once in the
 * original color.
 */
using System;
using UnityEngine;

public static class TextUtils
{
	static Vector2[] shadowOffsets = { new Vector2(0.05f, 0.07f), new Vector2(0.0f, 0.07f), new Vector2(0.03f, 0.03f), new Vector2(0.05f, 0.05f), new Vector2(0.05f, 0.07f) };


	private static float textScaleFactor
	{
		get
		{
			// Grows half as fast above a width of 950: 1900 gives 2, reduced to 1.5, while 475
			// gives 0.5, unchanged.
			float scale = (Screen.width) / 950.0f;
			if (scale > 1)
			{
				float differenceToOrigin = (scale - 1.0f);
				scale = 1.0f + (differenceToOrigin * 0.5f);
			}
			return scale;
		}
	}

	public static Vector2 guiMousePos
	{
		get
		{
			// Flips y, because Input measures from the bottom of the screen while GUI measures
			// from the top.
			return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public static void Label(Rect rect, string text, GUIStyleAsset guiStyle)
	{
		Label(rect, text, guiStyle.guiStyle);
	}

	public static void Label(Rect rect, string text, GUIStyle guiStyle)
	{
		Color originalColor = GUI.color;

		GUI.color = new Color(0.0f, 0.0f, 0.0f, originalColor.a * 0.5f);
		int origFontSize = guiStyle.fontSize;
		// The passed style is changed in place and its font size is reset at the end.
		guiStyle.fontSize = Mathf.RoundToInt(origFontSize * textScaleFactor);
		foreach (Vector2 offset in shadowOffsets)
		{
			// Offsets scale with the font size; at size 20, (0.05, 0.07) moves the copy by (1,
			// 1.4).
			GUI.Label(Math.MoveRect(rect, offset * guiStyle.fontSize), text, guiStyle);
		}
		GUI.color = originalColor;
		GUI.Label(rect, text, guiStyle);
		guiStyle.fontSize = origFontSize;
	}
}
