/*
 * Vertical zoom slider for CameraZoom. Dragging inside the bar sets zoom from the pointer's
 * height, the plus and minus buttons nudge it while held, and Draw places the handle from the
 * current zoom.
 */
using UnityEngine;
using System.Collections;
using System;

public class ZoomBar : MonoBehaviour {
	public  Texture2D plusIcon;
	public  Texture2D minusIcon;
	public  Texture2D background;

	public CameraZoom camZoom;

	public Color backgroundColor = Color.gray;
	public Color foregroundColor = Color.white;

	float zoom {
		get { return camZoom.zoom; }
		set { camZoom.zoom = value; }
	}

	void Update(){
		var mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
	
		var backgroundRect = Master2D.Rectangle("ZOOMBAR_BACKGROUND");

		// A drag begins only on a press that starts inside the bar; Track then follows the pointer
		// until release, even outside the bar.
		if (Input.GetKeyDown(KeyCode.Mouse0) && backgroundRect.Contains(mousePos)) {
			StartCoroutine(Track());	
		}
	}

	IEnumerator Track(){
		while (Input.GetKey(KeyCode.Mouse0)){
			var mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			var handle = Master2D.Rectangle("ZOOMBAR_HANDLE");
			var background = Master2D.Rectangle("ZOOMBAR_BACKGROUND");
			// The top of the travel gives zoom 1 and the bottom gives 0, clamped beyond both. For
			// example, with the bar at y 100, height 200 and a 20-high handle, travel runs from
			// 110 to 290, and a pointer at y 200 sets zoom 0.5.
			zoom = 1f - Mathf.InverseLerp(background.y + handle.height/2f, background.y + background.height - handle.height/2f, mousePos.y);
			yield return null;
		}
	}
	
	public void Draw() {
		var handle = Master2D.Rectangle("ZOOMBAR_HANDLE");
		var background = Master2D.Rectangle("ZOOMBAR_BACKGROUND");

		GUI.DrawTexture(Master2D.Rectangle("ZOOMBAR"), this.background);

		GUI.color = backgroundColor;
		GUI.DrawTexture(background, Imaging.blankTexture);

		GUI.color = foregroundColor;
		var handleY = Mathf.Lerp(background.y + handle.height/2f, background.y + background.height - handle.height/2f, 1f - zoom);
		GUI.DrawTexture(Math.SetCenter(handle, new Vector2(Math.Center(handle).x, handleY)), Imaging.blankTexture);

		if (GUI.RepeatButton(Master2D.Rectangle("ZOOMBAR_PLUS"), plusIcon, GUIStyle.none)){
			zoom += Time.deltaTime;
		}
		
		if (GUI.RepeatButton(Master2D.Rectangle("ZOOMBAR_MINUS"), minusIcon, GUIStyle.none)){
			zoom -= Time.deltaTime;
		}
	}
}
