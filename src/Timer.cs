using UnityEngine;

/// <summary>
/// Value-type stopwatch that starts when it is constructed, counting either Time.time, which
/// follows timeScale, or real time. Progress is time over duration, clamped to 0–1, and a zero or
/// negative duration counts as complete. The timer converts to true until it expires.
/// </summary>
public struct Timer
{
	public readonly float duration;
	readonly float start;
	readonly bool realtime;

	public Timer(float duration) : this(duration, false)
	{
	}

	public Timer(float duration, bool realtime)
	{
		this.duration = duration;
		this.realtime = realtime;
		start = realtime ? Time.realtimeSinceStartup : Time.time;
	}

	public float time
	{
		get { return (realtime ? Time.realtimeSinceStartup : Time.time) - start; }
	}

	public bool expired
	{
		get { return time >= duration; }
	}

	public float progress
	{
		get { return duration > 0f ? Mathf.Clamp01(time / duration) : 1f; }
	}

	public static implicit operator bool(Timer t)
	{
		return !t.expired;
	}
}
