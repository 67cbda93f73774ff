using UnityEngine;

public static class Imaging
{
	static Texture2D _blankTexture;
	// 1x1 white, tinted by GUI.color when drawn.
	public static Texture2D blankTexture
	{
		get
		{
			if (_blankTexture == null)
			{
				_blankTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
				_blankTexture.hideFlags = HideFlags.HideAndDontSave;
				_blankTexture.SetPixel(0, 0, Color.white);
				_blankTexture.Apply();
			}
			return _blankTexture;
		}
	}

	// Colours are stored as hex bytes "RRGGBBAA"; "RRGGBB" reads with alpha 1.
	public static Color ParseColorBytes(string bytes)
	{
		float[] v = { 1f, 1f, 1f, 1f };
		for (int i = 0; i < 4 && i * 2 + 1 < bytes.Length; i++)
		{
			v[i] = System.Convert.ToByte(bytes.Substring(i * 2, 2), 16) / 255f;
		}
		return new Color(v[0], v[1], v[2], v[3]);
	}

	public static string ToColorBytes(Color c)
	{
		return ToByte(c.r) + ToByte(c.g) + ToByte(c.b) + ToByte(c.a);
	}

	static string ToByte(float f)
	{
		return Mathf.RoundToInt(Mathf.Clamp01(f) * 255f).ToString("X2");
	}

	// point is in GUI space (y down) inside rect; texture v runs bottom-up.
	public static Color ReadTexture(Vector2 point, Rect rect, Texture2D texture)
	{
		return texture.GetPixelBilinear((point.x - rect.x) / rect.width, 1f - (point.y - rect.y) / rect.height);
	}
}
