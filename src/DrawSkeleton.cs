/*
 * Draws the transform hierarchy below this object as gizmo bones, faint normally and opaque when
 * selected, then restores the previous gizmo colour.
 */
using UnityEngine;

public class DrawSkeleton : MonoBehaviour
{
	public float boneThickness = .2f;
	
	protected void OnDrawGizmosSelected()
	{
		DrawGizmos(1f);
	}
	protected void OnDrawGizmos()
	{
		DrawGizmos(.25f);
	}

	void DrawGizmos(float alpha)
	{
		Color prev = Gizmos.color;
		Gizmos.color = new Color(prev.r, prev.g, prev.b, alpha);
		
		Transform head = transform;
		
		foreach (Transform t in head) {
			DrawBone(t, head);
		}
		
		Gizmos.color = prev;
	}
	
	/// <summary>
	/// Draws a flat triangle with its base across from.up at from and its tip at to, then recurses
	/// into to's children.
	/// </summary>
	void DrawBone(Transform from, Transform to)
	{
		Vector3 tangent = from.up * boneThickness;
		
		Gizmos.DrawLine(from.position + tangent, to.position);
		Gizmos.DrawLine(from.position + tangent, from.position - tangent);
		Gizmos.DrawLine(from.position - tangent, to.position);
		
		foreach (Transform t in to) {
			DrawBone(to, t);
		}
	}
}
