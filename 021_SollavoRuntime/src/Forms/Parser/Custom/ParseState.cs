using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Runtime.Forms.Parser.Custom
{
	/// <summary>
	/// Cursor over a formula string: Position indexes Text, Remaining is always Text.Length -
	/// Position, and Current holds Text[Position] or '\0' once the end is reached.
	/// </summary>
	public class ParseState
	{
		public string Text { get; set; }
		public int Position { get; set; }
		public int Remaining { get; set; }
		public char Current { get; set; }
		public Stack<ParseFlags> _parseFlags;

		public ParseState()
		{
		}

		public ParseState(string text)
		{
			Text = text;
			Position = 0;
			Remaining = text.Length;
		}

		public ParseFlags ParseFlags
		{
			// With no pushed flags this yields Default; the stack's bottom entry is also Default,
			// so popping back to it gives the same answer.
			get { return _parseFlags != null ? _parseFlags.Peek() : ParseFlags.Default; }
		}

		/// <summary>
		/// Flags accumulate: each push ORs the new flags with the current top, so a nested scope
		/// inherits every outer flag.
		/// </summary>
		public void PushParseFlags(ParseFlags newFlags)
		{
			if (_parseFlags == null)
			{
				_parseFlags = new Stack<ParseFlags>();
				_parseFlags.Push(ParseFlags.Default);
			}
			_parseFlags.Push(newFlags | ParseFlags);
		}

		/// <summary>
		/// Must pair with an earlier PushParseFlags; before any push the stack is null.
		/// </summary>
		public void PopParseFlags()
		{
			_parseFlags.Pop();
		}

		public override string ToString()
		{
			return "ParseState: " + Text.Substring(Position);
		}

		/// <summary>
		/// Restores a saved Position and recomputes Remaining and Current from it, so backtracking
		/// needs only the saved index.
		/// </summary>
		public void ReturnTo(int position)
		{
			Position = position;
			Remaining = Text.Length - Position;
			Current = Remaining > 0 ? Text[Position] : '\0';
		}

		/// <summary>
		/// Rewinds to the start and skips leading whitespace; returns false for empty or
		/// all-whitespace text, leaving Current as '\0'.
		/// </summary>
		public bool Start()
		{
			Remaining = Text.Length;
			Position = 0;
			while (Remaining > 0)
			{
				Current = Text[Position];
				switch (Current)
				{
					case ' ':
					case '\t':
					case '\r':
					case '\n':
						Remaining--;
						Position++;
						break;
					default:
						return true;
				}
			}
			Current = '\0';
			return false;
		}

		public bool SkipWhite()
		{
			while (Remaining > 0)
			{
				Current = Text[Position];
				switch (Current)
				{
					case ' ':
					case '\t':
					case '\r':
					case '\n':
						Remaining--;
						Position++;
						break;
					default:
						return true;
				}
			}
			Current = '\0';
			return false;
		}

		/// <summary>
		/// If fewer than length characters remain the position is left unmoved, but whitespace is
		/// still skipped.
		/// </summary>
		public bool ConsumeThenSkipWhite(int length)
		{
			if (Remaining >= length)
			{
				Remaining -= length;
				Position += length;
			}
			return SkipWhite();
		}

		public bool SkipWhiteConsumeThenSkipWhite(char c)
		{
			if (SkipWhite() && Current == c)
			{
				Remaining--;
				Position++;
				return SkipWhite();
			}
			return false;
		}

		public bool ConsumeThenSkipWhite(char c)
		{
			if (Remaining > 0 && Current == c)
			{
				Remaining--;
				Position++;
				return SkipWhite();
			}
			// A mismatch also clears Current to '\0', so callers see it as end of input even
			// though Position did not move.
			Current = '\0';
			return false;
		}

		/// <summary>
		/// Does not check Remaining first; a match of a longer txt cannot occur because StartsWith
		/// on the remaining substring would fail.
		/// </summary>
		public bool ConsumeMatching(String txt, StringComparison comparisonType)
		{
			if (Text.Substring(Position).StartsWith(txt, comparisonType))
			{
				int len = txt.Length;
				Remaining -= len;
				Position += len;
				Current = Remaining > 0 ? Text[Position] : '\0';
				return true;
			}
			return false;
		}

		/// <summary>
		/// Move one character forward then skips whitespace.
		/// Return false if at end and current is \0.
		/// </summary>
		public bool AdvanceNextNonWhite()
		{
			Remaining--;
			Position++;
			while (Remaining > 0)
			{
				Current = Text[Position];
				switch (Current)
				{
					case ' ':
					case '\t':
					case '\r':
					case '\n':
						Remaining--;
						Position++;
						break;
					default:
						return true;
				}
			}
			Current = '\0';
			return false;
		}

		/// <summary>
		/// Move one character forward. Return 0 at EOF.
		/// </summary>
		public char Advance()
		{
			Remaining--;
			Position++;
			Current = Remaining > 0 ? Text[Position] : '\0';
			return Current;
		}

		/// <summary>
		/// Peeks one character past Current without moving; '\0' when Current is the last
		/// character.
		/// </summary>
		public char LookAhead()
		{
			return Remaining > 1 ? Text[Position + 1] : '\0';
		}
	}
}
