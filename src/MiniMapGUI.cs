/*
 * Draws the masked minimap on screen from MiniMap's render texture. The texture is scrolled and
 * scaled so the tracked center sits in the middle, and it is rotated by that center's heading
 * against the level's forward. On top come a scrolling striped overlay, the player icon and edge
 * arrows that point toward markers outside the visible span. The component stays disabled until
 * the MiniMap is ready. SetCenter supplies the transform to follow, and the mouse wheel changes
 * zoom in Update.
 */
using UnityEngine;
using System.Collections;

public class MiniMapGUI : MonoBehaviour, IFadable
{
	private const float MIN_SCALE = .5f;
	private const float MAX_SCALE = 2f;

	private const float ZOOM_SPEED = 1f;

	Material _mat;
	Material _lineMat;

	public Texture2D mask;
	public Texture2D stripes;
	public Texture2D playerIcon;
	public Texture2D arrow;

	public MiniMap map;

	Transform center = null;

	Vector2 lastCenterPos;

	float zoom = .5f;
	/// <summary>
	/// Zoom 0 gives scale 2, which shows twice the texture across the quad and is the widest view.
	/// Zoom 1 gives 0.5. The starting zoom of 0.5 gives 1.25.
	/// </summary>
	float scale { get { return Mathf.Lerp(MIN_SCALE, MAX_SCALE, 1f - zoom); } }

	Material mat
	{
		get
		{
			if(_mat == null)
			{
				_mat = new Material(@"Shader ""Hidden/Mask""
{
	Properties 
	{ 
		_Alpha		(""Alpha"", Float)	= 0
		_MainTex	(""Tex"", 2D)		= ""white"" {}
		_Mask		(""Mask"", 2D)		= ""white"" {}
	}
	SubShader
	{
		Tags {""Queue""=""Transparent"" ""RenderType""=""Transparent""}
		ZWrite Off
		ZTest Always
		Blend SrcAlpha OneMinusSrcAlpha 
		Pass 
		{
			BindChannels { Bind ""Color"", color }
			Lighting Off
			SetTexture [_MainTex]	{ combine texture } 
			SetTexture [_Mask]		{ combine previous + texture, previous * texture }
			SetTexture [_MainTex]	{ combine previous * primary }
		}
	}
}");
			}

			return _mat;
		}
	}

	Material lineMat
	{
		get
		{
			if(_lineMat == null)
			{
				_lineMat = new Material(@"Shader ""Hidden/LineMask""
{
	Properties 
	{ 
		_Alpha		(""Alpha"", Float)	= 0
		_MainTex	(""Tex"", 2D)		= ""white"" {}
		_Mask		(""Mask"", 2D)		= ""white"" {}
	}
	SubShader
	{
		Tags {""Queue""=""Transparent"" ""RenderType""=""Transparent""}
		ZWrite Off
		ZTest Always
		AlphaTest Greater 0.5
		Blend DstColor SrcColor
		Pass 
		{
			BindChannels { Bind ""Color"", color }
			Lighting Off
			SetTexture [_MainTex]	{ combine texture } 
			SetTexture [_Mask]		{ combine previous + texture, previous * texture }
			SetTexture [_MainTex]	{ combine previous * primary }
		}
	}
}");
			}
			
			return _lineMat;
		}
	}

	float _alpha = 0;

	public float alpha	{	get { return _alpha; }	set { _alpha = value; }	}

	IEnumerator Start()
	{
		enabled = false;
		while(!map.ready)
			yield return null;

		enabled = true;
	}

	public void SetCenter(Transform center)
	{
		this.center = center;
	}

	void Update()
	{
		// The wheel delta is added to zoom and clamped to the range 0 to 1.
		zoom = Mathf.Clamp01(zoom + Input.GetAxisRaw("Mouse ScrollWheel") * ZOOM_SPEED);
	}

	void OnGUI()
	{
		// Drawing only on Repaint keeps the GL quads from being issued again for layout and input
		// events.
		if(Event.current.type != EventType.Repaint)
			return;

		GUI.color = new Color(1, 1, 1, alpha);
		
		Vector2 centerPos = new Vector2(MiniMap.WIDTH / 2, MiniMap.WIDTH / 2);

		// With no center set, last frame's position is reused so the map stays where it was.
		Vector2 pos = center == null ? lastCenterPos : map.GetPosOnTexture(center.position);

		// With scale s the quad spans s texture widths, so its middle samples offset + 0.5s.
		// Subtracting 0.5(s - 1) puts pos at the middle. At scale 1 and pos (384,256), the shift
		// is (0.25,0) and the middle samples 0.75 = 384/512.
		Vector2 uvShift = (pos - centerPos) / MiniMap.WIDTH - Vector2.one * .5f * (scale - 1);
		
		lastCenterPos = pos;
		
		mat.SetTexture("_MainTex", map.worldMap);

		mat.SetTextureOffset("_MainTex", uvShift);
		mat.SetTextureScale("_MainTex", new Vector2(scale, scale));
		mat.SetTexture("_Mask", mask);

		
		Vector2 towards = center == null ? Vector2.up : new Vector2(center.forward.x, center.forward.z);
		Vector2 top = map.map.transform.forward.ToYPlane();
		// Vector2.Angle has no sign, so the sign comes from the dot product with top rotated by 90
		// degrees. That gives a signed heading of the center relative to the level's forward.
		float rot = Vector2.Angle(top, towards) * Mathf.Sign(Vector2.Dot(towards, new Vector2(-top.y, top.x)));

		GUIUtility.RotateAroundPivot(rot, Master2D.Rectangle("MINIMAP").Center());

		DrawQuad(Master2D.Rectangle("MINIMAP"), mat);

		// The matrix is reset so the overlay, the icon and the arrows are not drawn with the map's
		// rotation.
		GUI.matrix = Matrix4x4.identity;

		lineMat.SetTexture("_Mask", mask);
		lineMat.SetTexture("_MainTex", stripes);

		// The stripes repeat 50 times vertically. The offset cycles from 0 to 1 three times a
		// second, which makes them scroll.
		lineMat.SetTextureScale("_MainTex", new Vector2(1, 50));

		lineMat.SetTextureOffset("_MainTex", -Vector2.up * (Time.time * 3f % 1f));

		DrawQuad(Master2D.Rectangle("MINIMAP"), lineMat);

		GUI.DrawTexture(Master2D.Rectangle("MINIMAP_PLAYER"), playerIcon);

		foreach(var marker in map.mapMarkers)
		{
			if(!marker.pointInDirection)
				continue;

			Vector2 markerPos = map.GetPosOnTexture(marker.position);
			
			Vector2 delta = markerPos - pos;


			float dist = delta.magnitude;
			
			// This is half of the visible span in texture pixels. At scale 1, markers more than
			// 256 pixels from pos get an arrow.
			float distMax = MiniMap.WIDTH * scale * .5f;
			
			if(dist > distMax)
			{
				Rect r = Master2D.Rectangle("MINIMAP");
				
				Vector2 dir = delta / dist;
				
				// The arrow starts at the right edge of the map. It is then rotated about the map
				// center by the heading and by the marker's direction, so it lies on the rim
				// pointing toward the marker.
				Vector2 arrowPos = r.Center() + Vector2.right * r.width * .5f;
				float arrowRot = Vector2.Angle(dir, Vector2.right) * Mathf.Sign(Vector2.Dot(dir, Vector2.up));
				
				GUIUtility.RotateAroundPivot(rot, r.Center());
				GUIUtility.RotateAroundPivot(arrowRot, r.Center());

				GUI.DrawTexture(Master2D.Rectangle("MINIMAP_ARROW").SetCenter(arrowPos), arrow);

				GUI.matrix = Matrix4x4.identity;
			}
		}
	}

	void DrawQuad(Rect rect, Material mat)
	{
		mat.SetPass(0);
		
		GL.Begin(GL.QUADS);
		
		// GUI.color becomes the vertex color, which both shaders multiply in, so the fade alpha
		// reaches the quad.
		GL.Color(GUI.color);
		
		GL.TexCoord3(0, 0, 0);
		GL.Vertex3(rect.x, rect.y, 0);
		
		GL.TexCoord3(1, 0, 0);
		GL.Vertex3(rect.x + rect.width, rect.y, 0);
		
		GL.TexCoord3(1, 1, 0);
		GL.Vertex3(rect.x + rect.width, rect.y + rect.height, 0);
		
		GL.TexCoord3(0, 1, 0);
		GL.Vertex3(rect.x, rect.y + rect.height, 0);
		
		GL.End();
	}
}
