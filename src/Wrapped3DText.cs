/*
 * Draws localized text into a RenderTexture that Start assigns as this object's material texture.
 * OnGUI acts on repaint only: it targets that texture, sets a top-left-origin projection, clears
 * the texture to transparent, then draws the label for key through Localization and afterwards
 * translatedText, so setting both overlays them.
 */
using UnityEngine;

public class Wrapped3DText : MonoBehaviour
{
	public string key { get; set; }
	public string translatedText { get; set; }
	public int horizontalPixels = 512, verticalPixels = 128;
	public string style = "SimulatorText";

	private MeshFilter _meshFilter;
	private MeshFilter meshFilter
	{
		get
		{
			if(_meshFilter == null)
				_meshFilter = GetComponent<MeshFilter>();
			return _meshFilter;
		}
	}

	private Rect targetRect
	{
		get
		{
			return new Rect(0, 0, horizontalPixels, verticalPixels);
		}
	}
	
	private RenderTexture _targetTexture;
	public RenderTexture targetTexture
	{
		get
		{
			// Created on first access, so later changes to horizontalPixels or verticalPixels do
			// not resize it.
			if(_targetTexture == null)
			{
				_targetTexture = new RenderTexture((int)targetRect.width, (int)targetRect.height, 0, RenderTextureFormat.ARGB32);
				_targetTexture.useMipMap = false;
			}
			return _targetTexture; 
		}
	}
	
	private GUIStyle textStyle;

	void Start()
	{
		textStyle = Hierarchy.GetComponentWithTag<GUIStyleList>().lookup[style].guiStyle;
		renderer.material.mainTexture = targetTexture;
	}

	void OnGUI()
	{
		if(Event.current.type != EventType.Repaint) return;
		Graphics.SetRenderTarget(targetTexture);
		
		// Top at 0 and bottom at the height match GUI coordinates, where y grows downward.
		Matrix4x4 matrix = Matrix4x4.Ortho(0, targetTexture.width, targetTexture.height, 0, -100, 100);
		GL.LoadProjectionMatrix(matrix);
		GL.Clear(true, true, Color.clear);
		
		if(!string.IsNullOrEmpty(key))
			GUI.Label(targetRect, Localization.Translate(key), textStyle);
		
		if(!string.IsNullOrEmpty(translatedText))
			GUI.Label(targetRect, translatedText, textStyle);
		
		Graphics.SetRenderTarget(null);
	}
}
