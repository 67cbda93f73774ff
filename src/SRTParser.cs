/*
 * Reads SRT-style subtitle text into SubBlocks, one block per NextBlock call, until NextBlock
 * returns null at the end of input. Each block is a sequence number line, then a 'start --> end'
 * timing line with optional X1/X2/Y1/Y2 coordinates, then up to maxTextLines text lines. The parts
 * go into a SubBlockBuilder whose Build checks them. Spaces and tabs between tokens are skipped,
 * and any malformed token throws.
 */
using System;
using UnityEngine;

public class SRTParser : Parser, ISubtitleParser
{
	private readonly int maxTextLines;

	public SRTParser(string input, int maxTextLines) : base(input)
	{
		this.maxTextLines = maxTextLines;
	}

	public SubBlock NextBlock()
	{
		// Leading spaces and blank lines are skipped, so blocks may be separated by several empty
		// lines; if only those remain, null marks the end.
		if (isWhiteSpace) ParseWhiteSpace();
		if (isEOL) ParseEmptyLines();

		return isEOS ? (null) : (ParseSubBlock());
	}

	private void ParseWhiteSpace()
	{
		do Consume(); while (isWhiteSpace && !isEOS);
	}

	private void ParseEmptyLines()
	{
		do Consume(); while (isEOL && !isEOS);
	}

	private SubBlock ParseSubBlock()
	{
		SubBlockBuilder subBlock = new SubBlockBuilder();

		// parse sequence
		if (!isNumber) throw new InvalidOperationException(String.Format("Unexpected character, expected sequence number found '{0}'", character));
		subBlock.SetSeqNumber(ParseNumber());

		if (isWhiteSpace) ParseWhiteSpace();
		CheckEOL();
		if (isWhiteSpace) ParseWhiteSpace();

		// parse start time
		if (!isNumber) throw new InvalidOperationException(String.Format("Unexpected character, expected start time found '{0}'", character));
		subBlock.SetStartTime(ParseTimeStamp());

		if (isWhiteSpace) ParseWhiteSpace();

		// parse divider
		Check('-');
		Check('-');
		Check('>');

		if (isWhiteSpace) ParseWhiteSpace();

		// parse end time
		subBlock.SetEndTime(ParseTimeStamp());

		if (isWhiteSpace) ParseWhiteSpace();

		// parse text (with coordinates)
		if (isLetter)
		{
			ParseCoordinates(subBlock);
			if (isWhiteSpace) ParseWhiteSpace();
		}

		CheckEOL();
		if (isWhiteSpace) ParseWhiteSpace();

		// parse text
		if (isEOL || isEOS) throw new InvalidOperationException("Subtitle block ended but the text line was empty");

		subBlock.SetText(ParseText());

		return subBlock.Build();
	}

	private void ParseCoordinates(SubBlockBuilder builder)
	{
		Check('X');
		Check('1');
		Check(':');

		builder.SetX1(ParseNumber());

		if (isWhiteSpace) ParseWhiteSpace();

		Check('X');
		Check('2');
		Check(':');

		builder.SetX2(ParseNumber());

		if (isWhiteSpace) ParseWhiteSpace();

		Check('Y');
		Check('1');
		Check(':');

		builder.SetY1(ParseNumber());

		if (isWhiteSpace) ParseWhiteSpace();

		Check('Y');
		Check('2');
		Check(':');

		builder.SetY2(ParseNumber());
	}

	private float ParseTimeStamp()
	{
		if (!isNumber) throw new InvalidOperationException(String.Format("Unexpected character, expected a timestamp found '{0}'", character));

		// Parses HH:MM:SS,mmm into seconds: '01:02:03,500' becomes 3600 + 120 + 3 + 0.5 = 3723.5.
		int hour = ParseNumber();
		Check(':');
		int minute = ParseNumber();
		Check(':');
		int seconds = ParseNumber();
		Check(',');
		int milliseconds = ParseNumber();

		TimeSpan ts = new TimeSpan(0, hour, minute, seconds, milliseconds);

		return (float)ts.TotalSeconds;
	}

	private int ParseNumber()
	{
		if (!isNumber)
		{
			throw new InvalidOperationException(String.Format("Invalid number, found char: {0}", character));
		}

		int start = index;

		// The first digit was already checked, so at least one char is taken.
		do Consume(); while (isNumber && !isEOL);

		return int.Parse(GetString(start, index - 1));
	}

	/// <summary>
	/// Collects text lines joined by '\n' until a blank or whitespace-only line, or the end of
	/// input. The first char of each line is consumed without a check, so the caller must make sure
	/// the line is not empty first.
	/// </summary>
	private string ParseText()
	{
		string text = null;

		for (int i = 0; i < maxTextLines; i++)
		{
			int startIndex = index;
			do Consume(); while (!isEOL && !isEOS);

			string line = GetString(startIndex, index - 1);
			text = string.IsNullOrEmpty(text) ? line : string.Join("\n", new[] { text, line });

			if (isEOS)
			{
				return text;
			}

			CheckEOL();

			if (isWhiteSpace) ParseWhiteSpace();

			if (isEOL || isEOS)
			{
				break;
			}
		}

		if (!isEOS)
		{
			// After maxTextLines lines the block must end with a blank line or the input; any
			// further text line throws.
			if (!isEOL) throw new InvalidOperationException(String.Format("A subblock contained more lines then allowed. ({0})", maxTextLines));
			CheckEOL();
		}

		return text;
	}
}
