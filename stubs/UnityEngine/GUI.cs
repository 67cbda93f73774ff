// Stand-in for the engine's scripting API: immediate-mode GUI. Controls are recorded with their screen rects for the
// host program to print, and buttons and text fields answer the mouse and typing that the host feeds to Input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12,
		mouseDown = 0, mouseUp = 1, repaint = 7
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class Event
	{
		public EventType type;
		public KeyCode keyCode;

		internal Event(EventType type, KeyCode key)
		{
			this.type = type;
			keyCode = key;
		}

		public static Event current { get; internal set; }

		public Vector2 mousePosition
		{
			get { return GUI.matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f)); }
		}

		public void Use()
		{
			type = EventType.Used;
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public static GUIContent none = new GUIContent();

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}

		public GUIContent(Texture image)
		{
			this.image = image;
		}

		public GUIContent(string text, Texture image)
		{
			this.text = text;
			this.image = image;
		}
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public Vector2 contentOffset;
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = other.normal;
			hover = other.hover;
			active = other.active;
			onNormal = other.onNormal;
			onHover = other.onHover;
			border = other.border;
			contentOffset = other.contentOffset;
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}

		/// <summary>
		/// Estimates the size as 0.6 of the font size per character and 1.25 of it per line, with
		/// 13 when the size is unset. Unity measures the text with the style's font. For example,
		/// 10 characters at size 13 give 78 by 16.25.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 13;
			Vector2 text = new Vector2(content.text.Length * size * 0.6f, size * 1.25f);
			if (content.image != null)
				text = new Vector2(text.x + content.image.width, Mathf.Max(text.y, content.image.height));
			return text;
		}

		/// <summary>
		/// Ignores the style and the state flags and records the content as a button. Unity draws
		/// the style's background and text for the given state.
		/// </summary>
		public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
			GUI.Record("Button", content, position);
		}
	}

	[Serializable]
	public class GUISettings
	{
		public Color selectionColor;
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), toggle = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle(), verticalScrollbarUpButton = new GUIStyle(), verticalScrollbarDownButton = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUISettings settings = new GUISettings();

		public GUIStyle FindStyle(string styleName)
		{
			return Array.Find(customStyles, s => s != null && s.name == styleName);
		}
	}

	public class Font : Object
	{
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector3 p = GUI.matrix.MultiplyPoint3x4(new Vector3(pivotPoint.x, pivotPoint.y, 0f));
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static int depth;
		public static bool enabled = true;
		public static bool changed;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static GUISkin defaultSkin;
		static GUISkin currentSkin;
		static readonly Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>();
		static readonly List<Matrix4x4> scrolls = new List<Matrix4x4>();
		static string nextName, focused;
		static Rect focusRect;
		static Rect hot;
		internal static string typed = "";

		public static GUISkin skin
		{
			get { return currentSkin ?? (currentSkin = defaultSkin ?? (defaultSkin = new GUISkin())); }
			set { currentSkin = value; }
		}

		internal static void Frame(List<MonoBehaviour> scripts)
		{
			Host.drawn.Clear();
			scripts.Sort((a, b) => Depth(b).CompareTo(Depth(a)));
			Pass(scripts, new Event(EventType.Repaint, KeyCode.None));
			scripts.Reverse();
			// As in the engine, the frame's input events come after its repaint.
			foreach (Event e in Input.events.ToArray())
			{
				if (e.type == EventType.MouseDown)
					hot = default;
				Pass(scripts, e);
			}
			Event.current = null;
			Host.shown?.Invoke(Host.drawn);
		}

		static int Depth(MonoBehaviour b)
		{
			return depths.TryGetValue(b, out int d) ? d : 0;
		}

		static void Pass(List<MonoBehaviour> scripts, Event e)
		{
			Event.current = e;
			foreach (MonoBehaviour b in scripts)
			{
				if (b.destroyed || !b.m_enabled || !b.m_go.activeInHierarchy)
					continue;
				matrix = Matrix4x4.identity;
				color = contentColor = Color.white;
				enabled = true;
				changed = false;
				currentSkin = null;
				depth = Depth(b);
				Host.Message(b, "OnGUI", null);
				depths[b] = depth;
			}
		}

		// The rect moved and scaled by the GUI matrix; a rotation turns the control in place.
		internal static Rect ToScreen(Rect r)
		{
			Vector3 c = matrix.MultiplyPoint3x4(new Vector3(r.center.x, r.center.y, 0f));
			float w = r.width * matrix.MultiplyVector(Vector3.right).magnitude, h = r.height * matrix.MultiplyVector(Vector3.up).magnitude;
			return new Rect(c.x - w / 2f, c.y - h / 2f, w, h);
		}

		internal static void Record(string kind, GUIContent content, Rect position)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint || color.a <= 0.01f)
				return;
			string text = content.text;
			if (string.IsNullOrEmpty(text) && content.image != null)
				text = content.image.name;
			Host.drawn.Add(new Host.Control { kind = kind, text = text ?? "", rect = position, screen = ToScreen(position) });
		}

		static bool Clicked(Rect position)
		{
			Event e = Event.current;
			Rect screen = ToScreen(position);
			Vector2 at = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (e == null || e.keyCode != KeyCode.Mouse0 || !enabled || !screen.Contains(at))
				return false;
			// The engine's hot control: the first button drawn under the press takes it and uses the event, and it
			// clicks on release if it is still under the mouse.
			if (e.type == EventType.MouseDown)
			{
				hot = screen;
				e.Use();
			}
			if (e.type != EventType.MouseUp || hot != screen)
				return false;
			e.Use();
			return true;
		}

		/// <summary>
		/// The style argument is ignored by the controls in this stub. Unity draws with it, or with
		/// the skin's matching style when it is null.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			return Button(position, new GUIContent(text), style);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style = null)
		{
			return Button(position, new GUIContent(image), style);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style = null)
		{
			Record("Button", content, position);
			return Clicked(position);
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style = null)
		{
			return RepeatButton(position, new GUIContent(text), style);
		}

		public static bool RepeatButton(Rect position, Texture image, GUIStyle style = null)
		{
			return RepeatButton(position, new GUIContent(image), style);
		}

		public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style = null)
		{
			Record("Button", content, position);
			Event e = Event.current;
			return e != null && e.type != EventType.Repaint && Input.GetMouseButton(0) && enabled
				&& ToScreen(position).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Label(Rect position, string text, GUIStyle style = null)
		{
			Record("Label", new GUIContent(text), position);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style = null)
		{
			Record("Label", content, position);
		}

		public static void Box(Rect position, string text, GUIStyle style = null)
		{
			Record("Box", new GUIContent(text), position);
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style = null)
		{
			Record("Box", content, position);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0f)
		{
			if (image != null)
				Record("Texture", new GUIContent(image), position);
		}

		public static void SetNextControlName(string name)
		{
			nextName = name;
		}

		public static void FocusControl(string name)
		{
			focused = name;
			focusRect = default;
		}

		public static string GetNameOfFocusedControl()
		{
			return focused ?? "";
		}

		public static string TextField(Rect position, string text, GUIStyle style = null)
		{
			return TextField(position, text, -1, style);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style = null)
		{
			string name = nextName;
			nextName = null;
			Event e = Event.current;
			Rect screen = ToScreen(position);
			if (e != null && e.type == EventType.MouseDown && enabled && screen.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				focused = name;
				focusRect = screen;
			}
			bool hasFocus = !string.IsNullOrEmpty(focused) ? focused == name : focusRect == screen;
			// When no focus is set, the first text field seen while typed text waits takes both
			// focus and the text. In Unity typing reaches no field until one gains keyboard focus.
			if (string.IsNullOrEmpty(focused) && focusRect.width == 0f && typed.Length > 0)
			{
				focused = name;
				focusRect = screen;
				hasFocus = true;
			}
			// Backspace is the only editing key handled here. Unity's text fields also move the
			// cursor, select and delete with other keys.
			if (e != null && e.type == EventType.KeyDown && e.keyCode == KeyCode.Backspace && hasFocus && enabled && text.Length > 0)
			{
				text = text.Substring(0, text.Length - 1);
				changed = true;
				e.Use();
			}
			if (e != null && e.type == EventType.Repaint)
			{
				if (hasFocus && typed.Length > 0 && enabled)
				{
					text += typed;
					if (maxLength >= 0 && text.Length > maxLength)
						text = text.Substring(0, maxLength);
					typed = "";
					changed = true;
				}
				Record("TextField", new GUIContent(text), position);
			}
			return text;
		}

		public static string TextArea(Rect position, string text, GUIStyle style = null)
		{
			return TextField(position, text, -1, style);
		}

		/// <summary>
		/// Only shifts the GUI matrix. Unlike Unity, nothing is clipped to the position, no
		/// scrollbars appear, and the scroll position comes back unchanged.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar = null, GUIStyle verticalScrollbar = null)
		{
			scrolls.Add(matrix);
			matrix = matrix * Matrix4x4.TRS(new Vector3(position.x - scrollPosition.x, position.y - scrollPosition.y, 0f), Quaternion.identity, Vector3.one);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			matrix = scrolls[scrolls.Count - 1];
			scrolls.RemoveAt(scrolls.Count - 1);
		}
	}
}
