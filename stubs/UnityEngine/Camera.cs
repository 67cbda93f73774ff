// Stand-in for the engine's scripting API: Camera, with its perspective projection between world, screen and viewport.

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		float m_aspect;
		bool customProjection;
		Matrix4x4 m_projection;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy)
						continue;
					foreach (Camera c in go.GetComponents<Camera>())
						if (c.enabled)
							return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public float fov
		{
			get { return fieldOfView; }
			set { fieldOfView = value; }
		}

		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
			set
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
				rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}

		public float aspect
		{
			get
			{
				Rect r = pixelRect;
				return m_aspect > 0f ? m_aspect : r.height > 0f ? r.width / r.height : 1f;
			}
			set { m_aspect = value; }
		}

		public Matrix4x4 projectionMatrix
		{
			get { return customProjection ? m_projection : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
			set
			{
				m_projection = value;
				customProjection = true;
			}
		}

		// Camera space as the projection expects it: looking down -z.
		Vector3 ToView(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(v.x, v.y, -v.z);
		}

		Vector3 FromView(Vector3 v)
		{
			return transform.position + transform.rotation * new Vector3(v.x, v.y, -v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = ToView(position), n = projectionMatrix.MultiplyPoint(v);
			return new Vector3((n.x + 1f) * 0.5f, (n.y + 1f) * 0.5f, -v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z);
		}

		// The points on the near and far planes under a screen position, in camera space.
		void Unproject(Vector3 screen, out Vector3 near, out Vector3 far)
		{
			Rect r = pixelRect;
			float x = (screen.x - r.x) / r.width * 2f - 1f, y = (screen.y - r.y) / r.height * 2f - 1f;
			Matrix4x4 inv = projectionMatrix.inverse;
			near = inv.MultiplyPoint(new Vector3(x, y, -1f));
			far = inv.MultiplyPoint(new Vector3(x, y, 1f));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Unproject(position, out Vector3 near, out Vector3 far);
			return FromView(near + (far - near) * ((-position.z - near.z) / (far.z - near.z)));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Unproject(position, out Vector3 near, out Vector3 far);
			Vector3 origin = FromView(near);
			return new Ray(origin, FromView(far) - origin);
		}

		/// <summary>
		/// Render, RenderWithShader, SetReplacementShader and SetupCurrent have empty bodies in
		/// this stub. In Unity the first two render the camera's view, and the third sets a shader
		/// for its later renders.
		/// </summary>
		public void Render()
		{
		}

		public void RenderWithShader(Shader shader, string replacementTag)
		{
		}

		public void SetReplacementShader(Shader shader, string replacementTag)
		{
		}

		public static void SetupCurrent(Camera cur)
		{
		}
	}
}
