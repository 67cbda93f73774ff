// Stand-in for the engine's scripting API: Application, Time, Debug, PlayerPrefs, Screen and the other static settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor }

	public static class Application
	{
		public static bool isEditor = true;
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string dataPath = "";
		public static string absoluteURL = "";
		public static string unityVersion = "4.3.4f1";
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		/// <summary>
		/// Always true in this stub. In Unity it is false in the editor outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static Action<string> external = Host.print;

		public static void LoadLevel(int index)
		{
			LoadLevel(index >= 0 && index < Host.scenes.Count ? Host.scenes[index].Key : index.ToString());
		}

		public static void LoadLevel(string name)
		{
			Host.QueueLoad(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Host.QueueLoad(name, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return Host.QueueLoad(name, true);
		}

		public static bool CanStreamedLevelBeLoaded(string name)
		{
			return Host.scenes.FindIndex(s => s.Key == name) >= 0;
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			external("ExternalCall " + functionName + "(" + string.Join(", ", Array.ConvertAll(args, a => a is string ? "\"" + a + "\"" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")");
		}

		public static void ExternalEval(string script)
		{
			external("ExternalEval " + script);
		}

		/// <summary>
		/// ExternalCall, ExternalEval and OpenURL only pass their text to the external callback
		/// here. Unity calls into the hosting web page or opens the URL.
		/// </summary>
		public static void OpenURL(string url)
		{
			external("OpenURL " + url);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null)
		{
			Host.print(Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture));
		}

		public static void LogWarning(object message, Object context = null)
		{
			Host.print("Warning: " + message);
		}

		public static void LogError(object message, Object context = null)
		{
			Host.print("Error: " + message);
		}

		public static void LogException(Exception exception, Object context = null)
		{
			Host.print("Exception: " + exception);
		}

		/// <summary>
		/// DrawLine and DrawRay do nothing in this stub. In Unity they draw a line in the Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f)
		{
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory in this stub and are lost when the process ends. Unity saves
		/// them to disk.
		/// </summary>
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
		public static bool lockCursor;
		public static bool showCursor = true;
		public static Resolution[] resolutions { get { return new Resolution[] { new Resolution { width = width, height = height } }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		// The game's two levels: 0 good, 1 fast.
		static int level;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = index;
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(Host.layers, layerName);
		}
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode;
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
