// Stand-in for the engine's scripting API: Matrix4x4.
using System;

namespace UnityEngine
{
	// Column-major; mRC is row R, column C; m03, m13, m23 hold the translation.
	[Serializable]
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		float[] ToArray()
		{
			return new[] { m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33 };
		}

		static Matrix4x4 FromArray(float[] a)
		{
			return new Matrix4x4
			{
				m00 = a[0], m10 = a[1], m20 = a[2], m30 = a[3], m01 = a[4], m11 = a[5], m21 = a[6], m31 = a[7],
				m02 = a[8], m12 = a[9], m22 = a[10], m32 = a[11], m03 = a[12], m13 = a[13], m23 = a[14], m33 = a[15]
			};
		}

		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f }; } }

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			float[] a = lhs.ToArray(), b = rhs.ToArray(), c = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						c[i + j * 4] += a[i + k * 4] * b[k + j * 4];
			return FromArray(c);
		}

		// Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero.
		public Matrix4x4 inverse
		{
			get
			{
				float[] a = ToArray(), inv = identity.ToArray();
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++)
						if (MathF.Abs(a[r + c * 4]) > MathF.Abs(a[p + c * 4]))
							p = r;
					float d = a[p + c * 4];
					if (d == 0f)
						return new Matrix4x4();
					for (int k = 0; k < 4; k++)
					{
						(a[p + k * 4], a[c + k * 4]) = (a[c + k * 4], a[p + k * 4] / d);
						(inv[p + k * 4], inv[c + k * 4]) = (inv[c + k * 4], inv[p + k * 4] / d);
					}
					for (int r = 0; r < 4; r++)
					{
						float f = a[r + c * 4];
						if (r == c || f == 0f)
							continue;
						for (int k = 0; k < 4; k++)
						{
							a[r + k * 4] -= f * a[c + k * 4];
							inv[r + k * 4] -= f * inv[c + k * 4];
						}
					}
				}
				return FromArray(inv);
			}
		}

		public Vector3 MultiplyPoint(Vector3 v)
		{
			Vector3 p = MultiplyPoint3x4(v);
			float w = m30 * v.x + m31 * v.y + m32 * v.z + m33;
			return p / w;
		}

		public Vector3 MultiplyPoint3x4(Vector3 v)
		{
			return MultiplyVector(v) + new Vector3(m03, m13, m23);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(
				m00 * v.x + m01 * v.y + m02 * v.z,
				m10 * v.x + m11 * v.y + m12 * v.z,
				m20 * v.x + m21 * v.y + m22 * v.z);
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 x = q * new Vector3(s.x, 0f, 0f), y = q * new Vector3(0f, s.y, 0f), z = q * new Vector3(0f, 0f, s.z);
			return new Matrix4x4
			{
				m00 = x.x, m10 = x.y, m20 = x.z,
				m01 = y.x, m11 = y.y, m21 = y.z,
				m02 = z.x, m12 = z.y, m22 = z.z,
				m03 = pos.x, m13 = pos.y, m23 = pos.z, m33 = 1f
			};
		}

		// Projections map to OpenGL clip space (-1..1 depth, camera looking down -z).
		public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
		{
			return new Matrix4x4
			{
				m00 = 2f / (right - left), m03 = -(right + left) / (right - left),
				m11 = 2f / (top - bottom), m13 = -(top + bottom) / (top - bottom),
				m22 = -2f / (zFar - zNear), m23 = -(zFar + zNear) / (zFar - zNear),
				m33 = 1f
			};
		}

		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			float f = 1f / MathF.Tan(fov * Mathf.Deg2Rad * 0.5f);
			return new Matrix4x4
			{
				m00 = f / aspect, m11 = f,
				m22 = -(zFar + zNear) / (zFar - zNear), m23 = -2f * zFar * zNear / (zFar - zNear),
				m32 = -1f
			};
		}
	}
}
