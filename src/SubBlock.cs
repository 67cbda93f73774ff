/*
 * Holds one immutable subtitle entry: sequence number, start time and duration in seconds, text,
 * and an optional screen rectangle.
 */
using System;
using UnityEngine;

public class SubBlock
{
	public readonly int seqNumber;
	public readonly float startTime;
	public readonly float duration;
	public readonly string text;
	public readonly Rect? location;

	public SubBlock(int seqNumber, string text, float startTime, float duration, Rect? location)
	{
		this.seqNumber = seqNumber;
		this.text = text;
		this.startTime = startTime;
		this.duration = duration;
		this.location = location;
	}

	public float endTime
	{
		get { return startTime + duration; }
	}

	public string formattedStartTime
	{
		// 3723.5 seconds formats as "01:02:03.5000000".
		get { return TimeSpan.FromSeconds(startTime).ToString(); }
	}

	public string formattedEndTime
	{
		get { return TimeSpan.FromSeconds(endTime).ToString(); }
	}

	public override string ToString()
	{
		return String.Format("[SubBlock {0}: {1}-{2}]\n{3}", seqNumber, formattedStartTime, formattedEndTime, text);
	}

	/// <summary>
	/// Identity is the sequence number alone, so blocks with equal seqNumber are equal whatever
	/// their text or times; this matches GetHashCode.
	/// </summary>
	public bool Equals(SubBlock other)
	{
		if (ReferenceEquals(null, other)) return false;
		if (ReferenceEquals(this, other)) return true;

		return other.seqNumber == seqNumber;
	}

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(null, obj)) return false;
		if (ReferenceEquals(this, obj)) return true;

		// An exact type check, so a subclass instance never equals a SubBlock.
		if (obj.GetType() != typeof(SubBlock)) return false;

		return Equals((SubBlock)obj);
	}

	public override int GetHashCode()
	{
		return seqNumber;
	}
}
