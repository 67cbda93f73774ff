using UnityEngine;

// A named screen rect (GUI pixels) read through Master2D. Rects are laid out for the screen size at
// load; a resolution change moves and scales them by aspectSettings, and nested elements (children
// tagged "Element2D") follow their parent's rect.
public class Element2D : MonoBehaviour
{
	public string identifier;
	public Rect rect;
	public int depth;
	public GUIContent content = new GUIContent();
	public StyleType style;
	public Aspect aspectSettings = new Aspect();
	public TableSettings tableSettings = new TableSettings();
	public RotationSettings rotationSettings = new RotationSettings();
	public bool wasClicked;
	public bool lockPosition;

	float hover;
	int hoverFrame;

	public void OnResolutionChanged(int oldWidth, int oldHeight)
	{
		Layout(new Rect(0f, 0f, oldWidth, oldHeight), Master2D.screenRect);
	}

	void Layout(Rect oldContext, Rect newContext)
	{
		Rect old = rect;
		rect = aspectSettings.ConvertRectToNewContext(rect, oldContext, newContext);
		tableSettings.UpdateArrays();
		foreach (Transform child in transform)
		{
			if (child.CompareTag("Element2D"))
				child.GetComponent<Element2D>().Layout(old, rect);
		}
	}

	public void SetGUIMatrix()
	{
		GUIUtility.RotateAroundPivot(rotationSettings.angle, Aspect.TransformFromRect(rotationSettings.pivot, rect));
	}

	// Grows to scaleOnHover over scaleTime seconds while the mouse is over the rect, and back.
	public void SetGUIMatrix(float scaleOnHover, float scaleTime)
	{
		if (hoverFrame != Time.frameCount)
		{
			hoverFrame = Time.frameCount;
			hover = Mathf.Clamp01(hover + (rect.Contains(Event.current.mousePosition) ? 1f : -1f) * Time.deltaTime / scaleTime);
		}
		SetGUIMatrix();
		float s = Mathf.Lerp(1f, scaleOnHover, hover);
		GUIUtility.ScaleAroundPivot(new Vector2(s, s), Aspect.TransformFromRect(rotationSettings.pivot, rect));
	}
}
