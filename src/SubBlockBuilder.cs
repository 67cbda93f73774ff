/*
 * Collects the parts of a subtitle block, using -1 to mean 'not set', and Build turns them into a
 * SubBlock once they are valid.
 */
using System;
using UnityEngine;

public class SubBlockBuilder
{
	private string text;

	private int seqNumber = -1;
	private float startTime = -1;
	private float duration = -1;
	private int x1 = -1;
	private int x2 = -1;
	private int y1 = -1;
	private int y2 = -1;

	public SubBlockBuilder()
	{
	}

	public SubBlockBuilder(int seqNumber, float startTime, float duration, string text)
	{
		this.seqNumber = seqNumber;
		this.startTime = startTime;
		this.duration = duration;
		this.text = text;
	}

	public bool isReady
	{
		// A sequence number of 0, or a duration that was never set, fails here, so Build throws.
		get { return seqNumber > 0 && startTime >= 0 && duration > 0 && text != null; }
	}

	public SubBlock Build()
	{
		if (!isReady)
		{
			throw new InvalidOperationException("You tried to build but not all data has been provided");
		}

		Rect? location = null;
		// The rectangle exists only when all four coordinates were given: X1 10, X2 110, Y1 20, Y2
		// 70 gives Rect(10, 20, 100, 50).
		if (x1 >= 0 && x2 >= 0 && y1 >= 0 && y2 >= 0)
		{
			location = new Rect(x1, y1, x2 - x1, y2 - y1);
		}

		return new SubBlock(seqNumber, text, startTime, duration, location);
	}

	public void SetX1(int x1)
	{
		this.x1 = x1;
	}

	public void SetX2(int x2)
	{
		this.x2 = x2;
	}

	public void SetY1(int y1)
	{
		this.y1 = y1;
	}

	public void SetY2(int y2)
	{
		this.y2 = y2;
	}

	public void SetSeqNumber(int seqNum)
	{
		seqNumber = seqNum;
	}

	public void SetStartTime(float startTime)
	{
		this.startTime = startTime;
	}

	public void SetEndTime(float endTime)
	{
		// Needs SetStartTime first: start 1.5 and end 4.0 store duration 2.5, and end 1.5 throws.
		// Before any start is set, the comparison is against -1.
		if (endTime <= startTime)
		{
			throw new ArgumentException(String.Format("EndTime is lower or equal to the BeginTime, begin: {0} end: {1}", startTime, endTime));
		}

		duration = endTime - startTime;
	}

	public void SetText(string text)
	{
		if (text == null)
		{
			throw new ArgumentNullException();
		}

		this.text = text;
	}
}
