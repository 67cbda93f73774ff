// Stand-in for the engine's scripting API: audio clips and sources (nothing is heard; playing is timed by Time.time).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		[NonSerialized] bool playing;
		[NonSerialized] float started;

		/// <summary>
		/// Pitch is ignored here. In Unity a higher pitch makes the clip play through sooner.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - started < clip.length); } }

		public float time
		{
			get { return !playing || clip == null || clip.length <= 0f ? 0f : loop ? (Time.time - started) % clip.length : Mathf.Min(Time.time - started, clip.length); }
			set { started = Time.time - value; }
		}

		public void Play()
		{
			started = Time.time;
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
	}

	public class AudioReverbZone : Behaviour
	{
	}
}
