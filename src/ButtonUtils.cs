using UnityEngine;

public static class ButtonUtils
{
	public static bool Button(Rect rect, string text, GUIStyle style)
	{
		return GUI.Button(rect, text, style);
	}

	// scale, alpha and rotation are added on top of the current GUI matrix and color (1, 1, 0 leave
	// them as they are) around the rect's centre, and undone afterwards.
	public static void Label(Rect rect, string text, GUIStyle style, float scale, float alpha, float rotation)
	{
		Color color = GUI.color;
		Matrix4x4 matrix = GUI.matrix;
		Color c = color;
		c.a *= alpha;
		GUI.color = c;
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), rect.center);
		GUIUtility.RotateAroundPivot(rotation, rect.center);
		GUI.Label(rect, text, style);
		GUI.matrix = matrix;
		GUI.color = color;
	}
}
