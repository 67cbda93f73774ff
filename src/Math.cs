/*
 * Static helpers for wrapping values into a range, signed angles, rect offsets, an empty bounds
 * box, an off-centre projection matrix and XZ flattening; several of them are extension methods.
 */
using UnityEngine;

public static class Math
{
	public static float Wrap(float value, float min, float max)
	{
		float range = max - min;
		// The result lies in [min, max). For example, Wrap(370, 0, 360) = 370 - 360*1 = 10, and
		// Wrap(-30, 0, 360) = 330.
		return value - range * Mathf.Floor((value - min) / range);
	}

	public static int Wrap(int value, int min, int max)
	{
		int range = max - min;
		// C#'s % keeps the sign of the dividend, so a negative remainder is moved up by range:
		// Wrap(-1, 0, 4) gives -1, then 3. A range of 0 throws DivideByZeroException.
		int r = (value - min) % range;
		return (r < 0 ? r + range : r) + min;
	}

	public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
	{
		float angle = Vector3.Angle(from, to);
		// Vector3.Angle is unsigned, from 0 to 180. The sign comes from whether Cross(from, to)
		// points along axis or against it.
		return Vector3.Dot(axis, Vector3.Cross(from, to)) < 0 ? -angle : angle;
	}

	public static float SquareWave(float t)
	{
		// Returns +1 in the first half of each unit period and -1 in the second: 0.3 gives 1, and
		// 1.7 gives -1.
		return t - Mathf.Floor(t) < 0.5f ? 1f : -1f;
	}

	public static Rect MoveRect(Rect r, Vector2 offset)
	{
		return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
	}

	public static Rect ShrinkRect(Rect r, float amount)
	{
		return new Rect(r.x + amount, r.y + amount, r.width - 2 * amount, r.height - 2 * amount);
	}

	public static Bounds GetEmptyBox()
	{
		// With infinitely negative extents, min is +infinity and max is -infinity, so the first
		// Encapsulate sets both to the point it takes in.
		return new Bounds(Vector3.zero, Vector3.one * float.NegativeInfinity);
	}

	public static Matrix4x4 PerspectiveOffCenter(float left, float right, float bottom, float top, float near, float far)
	{
		// An OpenGL-style off-centre frustum. m32 = -1 copies -z into w, and every entry not set
		// below stays zero.
		Matrix4x4 m = new Matrix4x4();
		m.m00 = 2f * near / (right - left);
		m.m02 = (right + left) / (right - left);
		m.m11 = 2f * near / (top - bottom);
		m.m12 = (top + bottom) / (top - bottom);
		m.m22 = -(far + near) / (far - near);
		m.m23 = -2f * far * near / (far - near);
		m.m32 = -1f;
		return m;
	}

	public static Vector2 Center(this Rect r)
	{
		return new Vector2(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
	}

	public static Rect SetCenter(this Rect r, Vector2 center)
	{
		return new Rect(center.x - r.width * 0.5f, center.y - r.height * 0.5f, r.width, r.height);
	}

	public static Vector3 FlattenY(this Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	public static Vector2 ToYPlane(this Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}

	public static Vector3 TransformToBoundsSpace(this Vector3 p, Bounds b)
	{
		Vector3 min = b.min, size = b.size;
		// Maps b.min to 0 and b.max to 1 on each axis. An axis of zero size divides by zero and
		// gives infinity or NaN.
		return new Vector3((p.x - min.x) / size.x, (p.y - min.y) / size.y, (p.z - min.z) / size.z);
	}
}
