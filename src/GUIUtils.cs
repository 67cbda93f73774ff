/*
 * Draws textures through a tint material with Graphics.DrawTexture, keeping one material per
 * shader. It also draws two-colour progress bars with GUI.DrawTexture. The Draw overloads all lead
 * to one private method, which draws only on Repaint and passes GUI.color halved to match the
 * shader's doubling.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GUIUtils
{
	public enum Direction
	{
		Horizontal,
		Vertical
	}

	// Texture times vertex colour (GUI.color at half, as Graphics.DrawTexture expects) times _Color, each doubled.
	const string TINT_SHADER = "Shader \"Hidden/GUIUtilsTint\" { Properties { _MainTex (\"\", 2D) = \"white\" {} _Color (\"\", Color) = (0.5, 0.5, 0.5, 0.5) } SubShader { Lighting Off Cull Off ZWrite Off ZTest Always Blend SrcAlpha OneMinusSrcAlpha Pass { BindChannels { Bind \"Vertex\", vertex Bind \"TexCoord\", texcoord Bind \"Color\", color } SetTexture [_MainTex] { combine texture * primary DOUBLE, texture * primary DOUBLE } SetTexture [_MainTex] { constantColor [_Color] combine previous * constant DOUBLE, previous * constant DOUBLE } } } }";

	/// <summary>
	/// Each is made on first use and is hidden and kept out of saves by HideAndDontSave.
	/// </summary>
	static Material _normalMat, _hoverMat;
	/// <summary>
	/// One material per shader, made on first use and then reused; entries are never removed.
	/// </summary>
	static Dictionary<Shader, Material> shaderMats = new Dictionary<Shader, Material>();

	public static Material normalMat
	{
		get
		{
			if (_normalMat == null)
			{
				// Tint 0.5 doubled gives 1, so the texture keeps its brightness.
				_normalMat = TintMaterial(0.5f);
			}
			return _normalMat;
		}
	}

	// Brightens the texture by half.
	public static Material hoverMat
	{
		get
		{
			if (_hoverMat == null)
			{
				_hoverMat = TintMaterial(0.75f);
			}
			return _hoverMat;
		}
	}

	static Material TintMaterial(float tint)
	{
		Material m = new Material(TINT_SHADER);
		m.hideFlags = HideFlags.HideAndDontSave;
		// Alpha 0.5 doubled gives 1, leaving the texture's opacity unchanged.
		m.color = new Color(tint, tint, tint, 0.5f);
		return m;
	}

	public static void Draw(Rect rect, Material mat)
	{
		// A material without a texture draws the blank texture, tinted by the material.
		Draw(rect, mat.mainTexture ?? Imaging.blankTexture, mat);
	}

	public static void Draw(Rect rect, Texture texture, Shader shader)
	{
		Material mat;
		if (!shaderMats.TryGetValue(shader, out mat))
		{
			mat = new Material(shader);
			shaderMats[shader] = mat;
		}
		Draw(rect, texture, mat);
	}

	public static void Draw(Rect rect, Texture texture, Material mat)
	{
		// Full source rect: the whole texture is stretched over rect.
		Draw(rect, texture, new Rect(0f, 0f, 1f, 1f), mat);
	}

	// rect is the part of a fullSize rect at the same top-left that is shown: the texture is cropped, not squeezed.
	public static void Draw(Rect rect, Vector2 fullSize, Material mat)
	{
		float w = rect.width / fullSize.x;
		float h = rect.height / fullSize.y;
		// UV y starts at 1-h, so the top of the texture is kept: rect 100x25 of a full 100x100
		// uses source (0, 0.75, 1, 0.25).
		Draw(rect, mat.mainTexture ?? Imaging.blankTexture, new Rect(0f, 1f - h, w, h), mat);
	}

	static void Draw(Rect rect, Texture texture, Rect source, Material mat)
	{
		// Layout and input events pass through without drawing.
		if (Event.current.type == EventType.Repaint)
		{
			// No borders; the colour is halved because the shader doubles the vertex colour.
			Graphics.DrawTexture(rect, texture, source, 0, 0, 0, 0, GUI.color * 0.5f, mat);
		}
	}

	// Horizontal fills from the left, Vertical from the bottom; both colours are tinted by GUI.color.
	public static void DrawProgressBar(Rect rect, float progress, Color foreground, Color background, Direction direction)
	{
		Color color = GUI.color;
		GUI.color = color * background;
		GUI.DrawTexture(rect, Imaging.blankTexture);
		// Clamped after the background is drawn, so the background always fills the whole rect.
		progress = Mathf.Clamp01(progress);
		if (direction == Direction.Horizontal)
		{
			rect.width *= progress;
		}
		else
		{
			// GUI y grows downward, so shifting y by the empty share keeps the bar at the bottom:
			// height 100 at progress 0.3 starts 70 down and is 30 tall.
			rect.y += rect.height * (1f - progress);
			rect.height *= progress;
		}
		GUI.color = color * foreground;
		GUI.DrawTexture(rect, Imaging.blankTexture);
		// Puts back the caller's colour.
		GUI.color = color;
	}
}
