/*
 * Each frame, resizes the listed cameras to a named 2D element's rectangle whenever that rectangle
 * changes.
 */
using UnityEngine;

public class Element2DViewport : MonoBehaviour {

	public string element2DIdentifier;
	Element2D elem;
	
	public Camera[] affectedCameras;
	
	Rect rect;
	
	void Start() 
	{
		elem = Master2D.GetElement2D(element2DIdentifier);
	}
	
	Rect From(Rect f)
	{
		// Mirrors y against the screen height: screen 1080, y 100, height 200 gives 780.
		f.y = Screen.height - f.height - f.y;
		return f;
	}
	
	void Update() 
	{
		if(rect != From(elem.rect))
		{
			foreach(Camera cam in affectedCameras)
			{
				cam.pixelRect = From(elem.rect);
			}
			rect = From(elem.rect);
		}
	}
}
