/*
 * Walks a string one character at a time for derived parsers. index and character track the read
 * position, Consume advances both, and Check and CheckEOL consume an expected character or line
 * break or throw. Past the end, character and nextCharacter read as '\0', so lookahead tests never
 * index out of range.
 */
using System;

public abstract class Parser
{
	private readonly string input;

	protected Parser(string input)
	{
		this.input = input;
		// Primes character with the first char so reads work before any Consume; an empty input
		// starts as '\0' with isEOS already true.
		character = input.Length > 0 ? input[0] : '\0';
	}

	protected int index { get; private set; }
	protected char character { get; private set; }

	protected char nextCharacter
	{
		get { return (index + 1) < input.Length ? input[index + 1] : '\0'; }
	}

	protected bool isWhiteSpace
	{
		get { return character == ' ' || character == '\t'; }
	}

	protected bool isLetter
	{
		get { return Char.IsLetter(character); }
	}

	protected bool isNumber
	{
		get { return Char.IsNumber(character); }
	}

	protected bool isEOS
	{
		get { return index >= input.Length; }
	}

	protected bool isEOL
	{
		get
		{
			if (character == '\n') return true;
			// A lone '\r' is not a line end; only '\n' or the pair '\r\n' count, and CheckEOL
			// consumes both chars of the pair.
			if (character == '\r' && nextCharacter == '\n') return true;

			return false;
		}
	}

	protected string GetString(int startIndex, int endIndex)
	{
		// Both indexes are inclusive: GetString(3, 5) returns three chars starting at 3, and an
		// end before the start gives an empty string.
		return endIndex < startIndex ? string.Empty : input.Substring(startIndex, endIndex - startIndex + 1);
	}

	protected void CheckEOL()
	{
		if (!isEOL)
		{
			throw new Exception(String.Format("Expected EndOfLine char but found: {0}", character));
		}

		switch (character)
		{
			case '\n':
				Check('\n');
				break;
			case '\r':
				Check('\r');
				Check('\n');
				break;
		}
	}

	protected void Check(char toCheck)
	{
		if (character == toCheck)
		{
			Consume();
		}
		else
		{
			throw new Exception(String.Format("Expected char: '{0}' but found char: {1}", toCheck, character));
		}
	}

	protected void Consume()
	{
		character = nextCharacter;
		index++;
	}
}
