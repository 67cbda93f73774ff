/*
 * Shows text from a TextAsset and a spinning globe mesh, each in its own Master2D rectangle and
 * both faded by alpha. Start caches the text and its style. OnGUI draws only on Repaint events. It
 * copies alpha into the material's tint, then DrawMesh scales the mesh to fit the globe rectangle.
 */
using UnityEngine;

public class GlobeGUI : MonoBehaviour, IFadable
{
	private const float SPEED = 75;
	
	private float _alpha;
	public float alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
		}
	}
	
	public TextAsset textAsset;
	
	public Mesh globe;
	public Material mat;
	
	private GUIStyle textStyle;
	
	private void Start()
	{
		text = textAsset.text;
		
		textStyle = Hierarchy.GetComponentWithTag<GUIStyleList>().lookup["GlobeText"].guiStyle;
	}
	
	private string text;
	
	private void OnGUI()
	{
		if( alpha == 0.0f )
			return;
		
		if (Event.current.type != EventType.Repaint) 
		    return;
		
		UnityEngine.GUI.color = new Color( 1, 1, 1, alpha );
		
		TextUtils.Label( Master2D.Rectangle( "GLOBE_LABEL" ), text, textStyle );
		
		// Only the tint's alpha is replaced; its RGB is kept.
		Color col = mat.GetColor( "_TintColor" );
		
		mat.SetColor( "_TintColor", new Color( col.r, col.g, col.b, alpha ) );
		
		// The X rotation of -180 flips the mesh, and the Y spin turns 75 degrees per second,
		// wrapped to 0..360.
		DrawMesh( Master2D.Rectangle( "GLOBE" ), globe, mat, Quaternion.Euler( -180, (Time.time*SPEED)%360, 0 ) );
	}
	
	private void DrawMesh( Rect r, Mesh mesh, Material mat, Quaternion rotation )
	{
		mat.SetPass( 0 );
		
		Camera.SetupCurrent( null );
		
		GL.Viewport( new Rect( 0, 0, Screen.width, Screen.height ) );
		
		// The bounds extents are half-sizes, so dividing by scl and halving makes the mesh's
		// diagonal match the rectangle's. For example, extents (1,1) and a rectangle of 100 by 100
		// give 141.4/1.414/2 = 50, so a mesh 2 units wide draws 100 wide.
		float scl = GetDiag( mesh.bounds.extents.x, mesh.bounds.extents.y );
		float rect = GetDiag( r.width, r.height );
		Vector2 center = Math.Center( r );
		
		Graphics.DrawMeshNow( globe, Matrix4x4.TRS( new Vector3(center.x, center.y, -50), rotation, Vector3.one*(rect/scl)/2 ) );
	}
	
	private float GetDiag( float width, float height )
	{
		return Mathf.Sqrt( width*width + height*height );
	}
}
