/*
 * Builds the minimap's world texture once the level map reports ready. A two-color base image is
 * made from the level texture, then a coroutine redraws a render texture at the end of every
 * frame: the base image, then a blur pass, then the registered markers on top. GetPosOnTexture
 * maps world points into that texture's pixel space, and MiniMapGUI reads it together with ready
 * and worldMap. The Draw overloads share one lazily created alpha-blended material and draw quads
 * in GL orthographic space.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniMap : MonoBehaviour
{
    public LevelMap map;

	public const int WIDTH = 512;
	private const int BLUR_ITERATIONS = 1;
	private const float BLUR_SPREAD = 0.01f;

	public Color backgroundColor = Color.blue;
	public Color highLightColor = Color.white;

	Material _mat;
	RenderTexture renTex;
    Texture2D baseTex;

	private List<MiniMapMarker> markers = new List<MiniMapMarker>();

	public Shader blurShader;

	public bool ready { get; private set; }
	public IEnumerable<MiniMapMarker> mapMarkers	{	get { return markers; }	}
	public RenderTexture worldMap { get { return renTex; } }
	
	Material mat
	{
		get
		{
			if(_mat == null)
			{
                _mat = new Material(@"Shader ""Hidden/Transp""
{
	Properties { _MainTex (""Tex"", 2D)	= ""white"" {} }
	SubShader
	{
		Tags {""Queue""=""Transparent"" ""RenderType""=""Transparent""}
		ZWrite Off
		ZTest Always
		Blend SrcAlpha OneMinusSrcAlpha 
		Pass 
		{
			Lighting Off
			SetTexture [_MainTex] { combine texture } 
		}
	}
}");
			}

			return _mat;
		}
	}

	IEnumerator Start()
	{
		while(!map.ready)
			yield return null;

		baseTex = CreateBaseTex();

		ready = true;

		StartCoroutine(DrawMap());
	}

	public void RegisterMarker(MiniMapMarker marker)
	{
		markers.Add(marker);
	}

	public void UnRegisterMarker(MiniMapMarker marker)
	{
		markers.Remove(marker);
	}

	public void RemoveAllMarkers()
	{
		for(int i = markers.Count - 1; i >= 0; i--)
		{
			MiniMapMarker m = markers[i];
			Destroy(m as Component);
		}
	}

	Texture2D CreateBaseTex()
	{
        Texture tex = map.levelTexture;
        int w = tex.width;
        int h = tex.height;
		Texture2D t2d = new Texture2D(w, h, TextureFormat.ARGB32, false);

		for(int x = 0; x < w; x++)
		{
			for(int y = 0; y < h; y++)
			{
                // The source is read mirrored on x, so column x reads column w - x. A red value
                // above 0.5 becomes highLightColor, and anything else becomes backgroundColor.
                t2d.SetPixel(x, y, map.levelTexture.GetPixel(w - x, y).r > 0.5f ? highLightColor : backgroundColor);
			}
		}
		
		t2d.Apply();

		return t2d;
	}

	IEnumerator DrawMap()
	{
		renTex = new RenderTexture(WIDTH, WIDTH, 24, RenderTextureFormat.ARGB32);
		renTex.Create();

		while(true)
		{
			Graphics.SetRenderTarget(renTex);

			// The target is cleared each frame because the base image, the blur and the markers
			// are all drawn into it again.
			GL.Clear(true, true, Color.clear);

			GL.PushMatrix();
			GL.LoadOrtho();

			// The base image fills the whole target and is blurred before the markers are drawn,
			// so only the terrain is softened and the markers stay sharp.
			Draw(new Rect(0, 0, WIDTH, WIDTH), baseTex);

			Blur();
			
			foreach(var marker in markers)
				DrawMarker(marker);
			
			GL.PopMatrix();

			Graphics.SetRenderTarget((RenderTexture)null);
			
			yield return new WaitForEndOfFrame();
		}
	}

	void DrawMarker(MiniMapMarker marker)
	{
		Draw(new Rect(0, 0, marker.size.x, marker.size.y).SetCenter(this.GetPosOnTexture(marker.position)), marker.texture, marker.rotation);
	}

	public Vector2 GetPosOnTexture(Vector3 point)
	{
        Vector3 p = point;
		p = map.transform.InverseTransformPoint(p);
        // The point is moved into the map's local space, placed relative to the box collider's
        // bounds and scaled by WIDTH into pixels. Local z becomes the vertical axis and is
        // flipped, so a scaled z of 128 gives y = 384.
        p = p.TransformToBoundsSpace(map.box.bounds) * WIDTH;
        
		return new Vector2(p.x, WIDTH - p.z);
	}

	void Blur()
	{
		RenderTexture temp = RenderTexture.GetTemporary(WIDTH, WIDTH, 24, RenderTextureFormat.ARGB32);
		
		// Blurs into a temporary target and copies the result back into renTex. The temporary
		// target is released right after the copy.
		ManualBlur.Blur(renTex, temp, BLUR_ITERATIONS, BLUR_SPREAD, blurShader, 1f);

        Graphics.Blit(temp, renTex);

		RenderTexture.ReleaseTemporary(temp);
	}

	void Draw(Rect r, Texture2D tex, float angle = 0f)
	{
		Draw(r, tex, mat, angle);
	}

	void Draw(Rect r, Texture2D tex, Material mat, float angle = 0f)
	{
		mat.SetTexture("_MainTex", tex);
		Draw(r, mat, angle);
	}

	void Draw(Rect rect, Material mat, float angle = 0f)
	{
		mat.SetPass(0);

		GL.PushMatrix();

		Matrix4x4 m = new Matrix4x4();
		
		float s = Mathf.Sin(angle * Mathf.Deg2Rad);
		float c = Mathf.Cos(angle * Mathf.Deg2Rad);
		 
		
		// Position and size are divided by WIDTH because GL.LoadOrtho spans 0 to 1 across the
		// target. A 64-pixel marker centered at (256,128) gives pos (0.5,0.25) and a half-extent
		// of 0.0625.
		Vector2 pos = rect.Center() / WIDTH;
		
		//Scaled by less than 1
		Vector2 scale = new Vector2(rect.width, rect.height) / WIDTH / 2f;
		
		// The upper-left 2x2 block rotates about z by the angle, and the last column translates.
		// Because the quad is built around the origin, it spins about its own center.
		m.m00 = c;
		m.m01 = -s;
		m.m03 = pos.x;
		
		m.m10 = s;
		m.m11 = c;
		m.m13 = pos.y;
		
		m.m22 = 1;
		m.m33 = 1;
		
		
		GL.MultMatrix(m);

		GL.Begin(GL.QUADS);
		
		GL.TexCoord3(0, 0, 0);
		GL.Vertex3(-scale.x, -scale.y, 0);
		
		GL.TexCoord3(0, 1, 0);
		GL.Vertex3(-scale.x, scale.y, 0);
		
		GL.TexCoord3(1, 1, 0);
		GL.Vertex3(scale.x, scale.y, 0);
		
		GL.TexCoord3(1, 0, 0);
		GL.Vertex3(scale.x, -scale.y, 0);

		GL.End();

		GL.PopMatrix();
	}

	void OnDestroy()
	{
		// The render texture created in DrawMap is released when this component is destroyed.
		Destroy(renTex);
	}
}
