/*
 * Serializable rotation data: an angle plus a pivot in normalized rect coordinates.
 */
using UnityEngine;

[System.Serializable]
public class RotationSettings
{
	public float angle = 0f;
	public PivotType type = PivotType.fixedAlign;
	public Vector2 pivot = new Vector2(.5f, .5f);
}
