// Stand-in for the engine's scripting API: Animation (clip states whose time runs each frame, no poses), Animator (parameters only).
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

		public void SyncLayer(int layer)
		{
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
					s.time += deltaTime * s.speed;
					WrapMode mode = s.wrapMode == WrapMode.Default ? a.wrapMode : s.wrapMode;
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

		public void SetLayerWeight(int layerIndex, float weight)
		{
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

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
