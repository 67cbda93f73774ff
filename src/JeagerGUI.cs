/*
 * While the loader is busy, shows a loading label, a spinning icon and a progress percentage.
 * After loading, it enables the jaeger cameras only while alpha is above 0. Start disables all of
 * these cameras, so they stay off until loading has finished.
 */
using UnityEngine;

public class JeagerGUI : MonoBehaviour, IFadable
{
	private const float SPEED = 600;
	 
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
	
	public Texture2D loadingIcon;
	public Camera[] jaegerCameras;
	
	private GameJaegerLoader loader;
	private GUIStyle textStyle;
	private GUIStyle progressStyle;
	
	private void Start()
	{
		textStyle = Hierarchy.GetComponentWithTag<GUIStyleList>().lookup["loading_text_style"].guiStyle;
		progressStyle = Hierarchy.GetComponentWithTag<GUIStyleList>().lookup["loading_progress_style"].guiStyle;
		loader = Hierarchy.GetComponentWithTag<GameJaegerLoader>( "BundleLoader" );
		
		foreach( Camera cam in jaegerCameras )
			cam.enabled = false;
	}
	
	private void OnGUI()
	{
		UnityEngine.GUI.color = new Color( 1, 1, 1, alpha );
		
		// L O A D I N G //
		if( loader.loading )
		{
			TextUtils.Label( Master2D.Rectangle( "JEAGER_LOADING_TEXT" ), Localization.Translate( "jeager_loading" ), textStyle );
			
			GL.PushMatrix();
			Matrix4x4 guiMatrix = GUI.matrix;
			
			// Spins the GUI matrix 600 degrees per second around the icon's centre.
			GUIUtility.RotateAroundPivot( (Time.time*SPEED) %360, Master2D.Rectangle( "JEAGER_LOADING" ).center );
			GUI.DrawTexture( Master2D.Rectangle( "JEAGER_LOADING" ), loadingIcon );
			
			GL.PopMatrix();
			// The saved GUI matrix is restored so the progress label after it isn't rotated.
			GUI.matrix = guiMatrix;
			
			// A progress of 0.374 is floored to "37".
			TextUtils.Label( Master2D.Rectangle( "JEAGER_LOADING" ), Localization.Translate( "jeager_loading_progress", Mathf.FloorToInt(loader.progress*100).ToString() ), progressStyle );
			
			// Returning here keeps the cameras disabled for as long as loading lasts.
			return;
		}
		
		foreach( Camera cam in jaegerCameras )
			cam.enabled = alpha > 0;
	}
}
