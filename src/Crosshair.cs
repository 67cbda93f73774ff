/*
 * Draws a crosshair of seven rotating arcs into an offscreen texture of 225 by 225 pixels, blurs
 * it in place, and shows it in the "CROSSHAIR" screen rectangle. Start must run before OnGUI,
 * because it creates both the elements and the texture. Each OnGUI sets GUI.color from alpha.
 * RotatingElement.Draw reads that colour for its vertices, so fading the crosshair fades every
 * arc. When alpha is 0, nothing is rendered at all.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour, IFadable
{
	public const int WIDTH = 225, HEIGHT = 225;
	
	public Shader blurShader;
	
	private float _alpha;
	public float alpha
	{
		set
		{
			_alpha = value;
		}
		get
		{
			return _alpha;
		}
	}
	
	
	/// <summary>
	/// One arc of size degrees, drawn as a band thickness units wide at radius distance from the
	/// centre. Its rotation advances by rotationSpeed degrees per second.
	/// </summary>
	class RotatingElement
	{
		private const int SAMPLE_RATE = 75;
		
		private readonly float rotationSpeed, size, thickness, distance;
		private float rotation;
		private Material mat;
		
		public RotatingElement( float rotationSpeed = 0, float rotation = 0, float thickness = 10, float size = 180, float distance = 50 )
		{
			this.rotationSpeed = rotationSpeed;
			this.size = size;
			this.thickness = thickness;
			this.distance = distance;
			this.rotation = rotation;
			this.mat = new Material("Shader \"Solid Red\" \n{ \n\tProperties  { _Color (\"Color\", Color)\t= (0.45, 0.84, 0.91, 1)  }\n\tSubShader \n\t{ \t\t\n\t\tBlend SrcAlpha OneMinusSrcAlpha\n\t\tPass \n\t\t{\t\n\t\t\tBindChannels \t\t{ Bind \"Color\", color }\n\t\t\tSetTexture [Null]\t{ constantcolor [_Color] combine constant * primary }\n\t\t} \n\t} \n}");
		}
		
		public void Draw()
		{
			// OnGUI runs for several events per frame, so this check makes rotation advance and
			// geometry draw once per frame.
			if( Event.current.type != EventType.Repaint )
				return;
			
			rotation += rotationSpeed*Time.deltaTime;
			
			mat.SetPass( 0 );
			
			GL.PushMatrix();
			
			// The orthographic box matches the texture size, so one unit is one pixel, with the
			// origin at the texture centre. Bottom and top are given as +HEIGHT/2 and -HEIGHT/2,
			// which flips y.
			GL.LoadProjectionMatrix( Matrix4x4.Ortho( -WIDTH/2f, WIDTH/2f, HEIGHT/2f, -HEIGHT/2f, -100, 100 ) );
			
			GL.Begin( GL.TRIANGLE_STRIP );
			UnityEngine.GL.Color( UnityEngine.GUI.color );
			
			// The arc's middle angle is 180 minus rotation, so a growing rotation sweeps the arc
			// toward smaller angles.
			float halfSize = size/2, center = 180 - rotation;
			// stepSize works out to 360/75 = 4.8 degrees for any arc size. For example, size 110
			// gives about 22.9 steps of 4.8 degrees each.
			float steps = size/360*SAMPLE_RATE;
			float stepSize = size/steps;
			for( float angle = center - halfSize; angle <= center + halfSize + stepSize; angle += stepSize ) // We overdraw a single point on both sides for proper edges
				DrawStrip( angle );
			
			GL.End();
			
			GL.PopMatrix();
		}
		
		private void DrawStrip( float angle )
		{
			Vector2 pos = Vector2.zero;
			// Angle 0 points along +y and angle 90 along +x.
			Vector2 dir = new Vector2( Mathf.Sin( angle * Mathf.Deg2Rad ), Mathf.Cos( angle * Mathf.Deg2Rad ) );
			Vector2 center = pos + dir*distance;
			
			// Each sample adds an outer and an inner vertex, and the triangle strip joins
			// consecutive pairs into a band. With distance 0, the two vertices straddle the
			// centre, so a 360-degree element fills a disc of radius thickness/2.
			GL.Vertex( center + dir*thickness/2 );
			GL.Vertex( center - dir*thickness/2 );
		}
	}
	
	RotatingElement[] elements;
	
	private void Start()
	{
		// The first element is a still disc of radius 6. The last two are short ticks of 6 and 4
		// degrees at radius 100, spinning at 120 degrees per second in opposite directions.
		elements = new RotatingElement[]{
			new RotatingElement( rotation: 0, thickness: 12, size: 360, distance: 000 ),
			new RotatingElement( rotationSpeed: 60, rotation: 195, thickness: 6, size: 110, distance: 028 ),
			new RotatingElement( rotationSpeed: -60, rotation: 270, thickness: 6, size: 170, distance: 040 ),
			new RotatingElement( rotationSpeed: 60, rotation: 110, thickness: 6, size: 160, distance: 080 ),
			new RotatingElement( rotationSpeed: 60, rotation: 000, thickness: 6, size:  40, distance: 080 ),
			new RotatingElement( rotation: -12, thickness: 20, size: 6, rotationSpeed: 120, distance: 100 ),
			new RotatingElement( rotation:  80, thickness: 20, size: 4, rotationSpeed: -120, distance: 100 )
		};
		
		rt = new RenderTexture( WIDTH, HEIGHT, 0, RenderTextureFormat.ARGB32 );
		rt.Create();
	}
	
	RenderTexture rt;
	
	private void OnGUI()
	{
		if( alpha == 0.0f )
			return;
		
		GUI.color = new Color( 1, 1, 1, alpha );
		
		Graphics.SetRenderTarget( rt );
		// The texture is cleared to transparent each frame, so only this frame's arcs end up in
		// it.
		GL.Clear( clearDepth : true, clearColor : true, backgroundColor : Color.clear );
		
		foreach( RotatingElement el in elements )
			el.Draw();
		
		Blur( rt );
		
		// The screen is restored as the render target, with a full-screen viewport, before the GUI
		// draws the texture.
		Graphics.SetRenderTarget( null );
		GL.Viewport( new Rect( 0, 0, Screen.width, Screen.height ) );
		GUI.DrawTexture( Master2D.Rectangle( "CROSSHAIR" ), rt );
	}
	
	private void Blur( RenderTexture renTex )
	{
		// The blur writes into a separate temporary texture, which is then copied back into renTex
		// and released.
		RenderTexture tmp = RenderTexture.GetTemporary( WIDTH, HEIGHT, 0, RenderTextureFormat.ARGB32 );
		ManualBlur.Blur( renTex, tmp, 1, 0.001f, blurShader, 1.5f );
		Graphics.Blit( tmp, renTex );
		RenderTexture.ReleaseTemporary( tmp );
	}
	
	private void OnDestroy()
	{
		// The render texture was created in Start and is released here.
		Destroy( rt );
	}
}
