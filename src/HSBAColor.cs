using System;
using UnityEngine;

// Hue, saturation, brightness and alpha, each 0..1.
[Serializable]
public struct HSBAColor
{
	public float hue;
	public float saturation;
	public float brightness;
	public float alpha;

	public HSBAColor(float hue, float saturation, float brightness, float alpha)
	{
		this.hue = hue;
		this.saturation = saturation;
		this.brightness = brightness;
		this.alpha = alpha;
	}

	public HSBAColor(Color c)
	{
		float max = Mathf.Max(c.r, Mathf.Max(c.g, c.b));
		float d = max - Mathf.Min(c.r, Mathf.Min(c.g, c.b));
		hue = 0f;
		if (d > 0f)
		{
			if (max == c.r)
			{
				hue = (c.g - c.b) / d;
			}
			else if (max == c.g)
			{
				hue = 2f + (c.b - c.r) / d;
			}
			else
			{
				hue = 4f + (c.r - c.g) / d;
			}
			hue /= 6f;
			if (hue < 0f)
			{
				hue += 1f;
			}
		}
		saturation = max > 0f ? d / max : 0f;
		brightness = max;
		alpha = c.a;
	}

	// Hue wraps around, so shifted hues above 1 or below 0 are fine; the other values are used as they are.
	public Color ToRGB()
	{
		float h = (hue - Mathf.FloorToInt(hue)) * 6f;
		int sector = (int)h;
		float f = h - sector;
		float v = brightness;
		float p = v * (1f - saturation);
		float q = v * (1f - saturation * f);
		float t = v * (1f - saturation * (1f - f));
		switch (sector)
		{
			case 1: return new Color(q, v, p, alpha);
			case 2: return new Color(p, v, t, alpha);
			case 3: return new Color(p, q, v, alpha);
			case 4: return new Color(t, p, v, alpha);
			case 5: return new Color(v, p, q, alpha);
			default: return new Color(v, t, p, alpha);
		}
	}

	// As ToRGB, with saturation, brightness and alpha clamped to 0..1 first.
	public Color ToRGBSafe()
	{
		return new HSBAColor(hue, Mathf.Clamp01(saturation), Mathf.Clamp01(brightness), Mathf.Clamp01(alpha)).ToRGB();
	}
}
