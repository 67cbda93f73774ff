// Stand-in for the engine's scripting API: Animation (clip states whose time runs each frame, with clip events and position curves, no poses), Animator (parameters only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		[NonSerialized] internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		[NonSerialized] internal readonly List<(string path, int axis, AnimationCurve curve)> curves = new List<(string, int, AnimationCurve)>();

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}

		// Only "localPosition.x/y/z" curves of a bone under the Animation's object.
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.Add((relativePath, propertyName[propertyName.Length - 1] - 'x', curve));
		}
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	// Linear between keys (no tangents), held past the ends.
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public float Evaluate(float time)
		{
			for (int i = 1; i < keys.Length; i++)
				if (time < keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
			return keys.Length > 0 ? keys[keys.Length - 1].value : 0f;
		}
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
		public int layer;

		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public sealed class Animation : Behaviour
	{
		static readonly List<Animation> live = new List<Animation>();

		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		public WrapMode wrapMode;
		[NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();

		void Awake()
		{
			live.Add(this);
		}

		void OnDestroy()
		{
			live.Remove(this);
		}

		List<AnimationState> States()
		{
			foreach (AnimationClip c in clips)
				Add(c);
			Add(clip);
			return states;
		}

		void Add(AnimationClip c)
		{
			if (c != null && !states.Exists(s => s.clip == c))
				states.Add(new AnimationState { name = c.name, clip = c, wrapMode = c.wrapMode });
		}

		public AnimationState this[string name]
		{
			get { return States().Find(s => s.name == name); }
		}

		public bool isPlaying { get { return States().Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			return CrossFade(animation, 0f, mode);
		}

		/// <summary>
		/// fadeLength is ignored: the state jumps to weight 1 and the others stop at once, whereas
		/// Unity fades the weights over fadeLength seconds.
		/// </summary>
		public bool CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState other in states)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
					Stop(other);
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		/// <summary>
		/// The weight is set at once; Unity moves it toward targetWeight over fadeLength.
		/// </summary>
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
		{
			AnimationState s = this[animation];
			if (s == null)
				return;
			s.enabled = true;
			s.weight = targetWeight;
		}

		static void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
			s.weight = 0f;
		}

		public void Stop()
		{
			States().ForEach(Stop);
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
				Stop(s);
		}

		public void Rewind(string name)
		{
			AnimationState s = this[name];
			if (s != null)
				s.time = 0f;
		}

		/// <summary>
		/// Does nothing here; Unity synchronises the playback speed of the layer's animations.
		/// </summary>
		public void SyncLayer(int layer)
		{
		}

		// The clip's events passed since from go to the scripts on this object; its curves move their
		// bone by the weighted change of the curve over the frame (the motion a root-motion script takes out).
		void Sample(AnimationState s, float from)
		{
			float len = s.length, laps = Mathf.Floor(s.time / len) - Mathf.Floor(from / len);
			foreach (AnimationEvent e in s.clip.events)
				if (Mathf.Floor((s.time - e.time) / len) > Mathf.Floor((from - e.time) / len))
					gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
			foreach ((string path, int axis, AnimationCurve curve) c in s.clip.curves)
			{
				Transform bone = transform.Find(c.path);
				if (bone == null)
					continue;
				// The change is added to the bone's position, where Unity sets the property to the
				// weighted curve value.
				float d = c.curve.Evaluate(s.time - len * Mathf.Floor(s.time / len)) - c.curve.Evaluate(from - len * Mathf.Floor(from / len)) + laps * (c.curve.Evaluate(len) - c.curve.Evaluate(0f));
				Vector3 p = bone.localPosition;
				bone.localPosition = p + new Vector3(c.axis == 0 ? d : 0f, c.axis == 1 ? d : 0f, c.axis == 2 ? d : 0f) * s.weight;
			}
		}

		internal static void Step(float deltaTime)
		{
			foreach (Animation a in live.ToArray())
			{
				if (!a.enabled || !a.gameObject.activeInHierarchy)
					continue;
				foreach (AnimationState s in a.States())
				{
					if (!s.enabled)
						continue;
					float from = s.time;
					s.time += deltaTime * s.speed;
					if (s.weight > 0f && s.length > 0f)
						a.Sample(s, from);
					WrapMode mode = s.wrapMode == WrapMode.Default ? a.wrapMode : s.wrapMode;
					// PingPong runs like Loop here, because sampling wraps time forward; Unity
					// plays it back and forth.
					if (mode == WrapMode.ClampForever)
						s.time = Mathf.Clamp(s.time, 0f, s.length);
					else if (mode != WrapMode.Loop && mode != WrapMode.PingPong && (s.time >= s.length || s.time < 0f))
						Stop(s);
				}
			}
		}
	}

	public struct AnimationInfo
	{
		public AnimationClip clip;
		public float weight;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
	}

	public sealed class Animator : Behaviour
	{
		public int layerCount = 1;
		[NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public static int StringToHash(string name)
		{
			byte[] b = System.Text.Encoding.UTF8.GetBytes(name);
			return (int)Texture2D.Crc32(b, 0, b.Length);
		}

		T Get<T>(string name)
		{
			return parameters.TryGetValue(name, out object v) && v is T t ? t : default;
		}

		public bool GetBool(string name)
		{
			return Get<bool>(name);
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			return Get<float>(name);
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		/// <summary>
		/// Ignored here; Unity blends the layer by this weight.
		/// </summary>
		public void SetLayerWeight(int layerIndex, float weight)
		{
		}

		/// <summary>
		/// Always an empty state info in this stub; Unity reports the layer's playing state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		/// <summary>
		/// Always false in this stub; Unity gives true while a transition runs.
		/// </summary>
		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		/// <summary>
		/// Always empty in this stub; Unity lists the clips playing in the layer, with their
		/// weights.
		/// </summary>
		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
		{
			return new AnimationInfo[0];
		}

		public AnimationInfo[] GetNextAnimationClipState(int layerIndex)
		{
			return new AnimationInfo[0];
		}
	}
}
