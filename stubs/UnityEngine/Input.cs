// Stand-in for the engine's scripting API: Input and KeyCode, fed by the host program in place of a keyboard and mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Plus, Minus, BackQuote, RightBracket, LeftBracket,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		KeypadPlus, KeypadMinus, UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2, JoystickButton0, JoystickButton1
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Vector3 mouse, lastMouse;
		internal static readonly List<Event> events = new List<Event>();

		public static Vector3 mousePosition { get { return mouse; } }

		internal static void Press(KeyCode key)
		{
			if (!held.Add(key))
				return;
			down.Add(key);
			events.Add(new Event(key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 ? EventType.MouseDown : EventType.KeyDown, key));
		}

		internal static void Release(KeyCode key)
		{
			if (!held.Remove(key))
				return;
			up.Add(key);
			events.Add(new Event(key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 ? EventType.MouseUp : EventType.KeyUp, key));
		}

		internal static void MoveMouse(float x, float y)
		{
			mouse = new Vector3(x, y, 0f);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			events.Clear();
			lastMouse = mouse;
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			mouse = lastMouse = Vector3.zero;
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return held.Contains(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return down.Contains(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up.Contains(KeyCode.Mouse0 + button);
		}

		static KeyCode[] Button(string name)
		{
			switch (name)
			{
				// Buttons map to this fixed set of keys, where Unity reads them from the project's
				// input settings.
				case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
				case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
				case "Sprint": return new[] { KeyCode.LeftShift };
				case "Jump": return new[] { KeyCode.Space };
			}
			throw new UnityException("Input Button " + name + " is not setup.");
		}

		public static bool GetButton(string buttonName)
		{
			return System.Array.Exists(Button(buttonName), held.Contains);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return System.Array.Exists(Button(buttonName), down.Contains);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return System.Array.Exists(Button(buttonName), up.Contains);
		}

		static float Pair(KeyCode plus, KeyCode altPlus, KeyCode minus, KeyCode altMinus)
		{
			return (held.Contains(plus) || held.Contains(altPlus) ? 1f : 0f) - (held.Contains(minus) || held.Contains(altMinus) ? 1f : 0f);
		}

		public static float GetAxisRaw(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return Pair(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
				case "Vertical": return Pair(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
				case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
				case "Mouse Y": return (mouse.y - lastMouse.y) * 0.1f;
				// Fixed at zero here, while in Unity this axis reports scroll-wheel movement.
				case "Mouse ScrollWheel": return 0f;
			}
			throw new UnityException("Input Axis " + axisName + " is not setup.");
		}

		public static float GetAxis(string axisName)
		{
			// Returns the raw -1, 0 or 1 at once, where Unity smooths keyboard axes over time by
			// their sensitivity and gravity.
			return GetAxisRaw(axisName);
		}
	}

	public class UnityException : System.Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
