/*
 * Builds one 1x1 red texture the first time it is needed and returns that same texture afterwards.
 */
using UnityEngine;

public static class HighlightColours
{
	static Texture2D _redTexture;
	public static Texture2D redTexture
	{
		get
		{
			if (_redTexture == null)
			{
				_redTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
				_redTexture.hideFlags = HideFlags.HideAndDontSave;
				_redTexture.SetPixel(0, 0, Color.red);
				_redTexture.Apply();
			}
			return _redTexture;
		}
	}
}
