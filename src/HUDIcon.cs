using System;
using UnityEngine;

// Draws its texture at a screen rect (GUI pixels) with alpha. The rect is placed through this
// object's transform, so turning the transform about the screen's z axis turns the icon.
public class HUDIcon : MonoBehaviour
{
	[Serializable]
	public class RectangleSettings
	{
		public bool useElement2D = true;
		public Rect rect;
	}

	public Texture2D texture;
	public float alpha = 1f;
	public RectangleSettings rectangleSettings = new RectangleSettings();
	public bool dirty = true;
	public bool initalized { get; private set; }

	void Start()
	{
		UpdatePosition();
		initalized = true;
	}

	// When dirty, puts the transform back at the rect's centre, unrotated.
	public void UpdatePosition()
	{
		if (!dirty)
			return;
		if (rectangleSettings.useElement2D)
			rectangleSettings.rect = GetComponent<Element2D>().rect;
		transform.position = rectangleSettings.rect.center;
		transform.rotation = Quaternion.identity;
		dirty = false;
	}

	void OnGUI()
	{
		Vector2 c = transform.position;
		Rect r = rectangleSettings.rect;
		GUI.color = new Color(1f, 1f, 1f, alpha);
		GUIUtility.RotateAroundPivot(transform.eulerAngles.z, c);
		GUI.DrawTexture(new Rect(c.x - r.width / 2f, c.y - r.height / 2f, r.width, r.height), texture);
	}
}
