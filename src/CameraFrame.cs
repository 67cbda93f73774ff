/*
 * Each frame, fits the camera's viewport to the rectangle of a named layout element, flipping its
 * y so the rectangle is measured from the bottom of the screen as pixelRect expects.
 */
using UnityEngine;

public class CameraFrame : MonoBehaviour
{
	public Camera cam;
	public string frameElementId;
	private Rect frame;
	
	private void Start()
	{
		if (cam == null)
			cam = GetComponent<Camera>();
		if (cam == null)
			Debug.Log("No Camera Found");
	}
	
	private void Update()
	{
		frame = Master2D.Rectangle(frameElementId);
		frame.y = Screen.height - (frame.y + frame.height);
		
		cam.pixelRect = frame;
	}
}
