/*
 * Parses a comma-separated string format specification such as "U,PadLeft(5,0)" into settings,
 * which Format later applies to a text. Parse must run first to fill the private settings. Format
 * then applies them in a fixed order: slice, lower case, upper case, then padding.
 */
using System;
using System.Text.RegularExpressions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
	public class StringFormatParameters
	{
		private bool UpperCase { get; set; }
		private bool LowerCase { get; set; }
		private bool PadLeft { get; set; }
		private bool PadRight { get; set; }
		private char PadChar { get; set; }
		private int PadLength { get; set; }
		private ISlice<CalcValue> TextSlice { get; set; }

		/// <summary>
		/// Each match is anchored by \G at the end of the previous one, so matching stops at the
		/// first position the pattern cannot continue from. Group 1 holds the token name, and group
		/// 2 holds one capture per argument inside the brackets.
		/// </summary>
		private static readonly Regex _matchStringParams = new Regex("\\G,?([^,(]+)(?:\\((?:,?([^,)]+|\\\\,))*\\))?");

		public string Format(string text)
		{
			if (TextSlice != null)
			{
				text = Slice.SliceText(null, TextSlice, text);
			}
			// Lower case runs before upper case, so when both are set the upper-case result wins.
			if (LowerCase)
			{
				text = text.ToLower();
			}
			if (UpperCase)
			{
				text = text.ToUpper();
			}
			if (PadLeft)
			{
				text = text.PadLeft(PadLength, PadChar);
			}
			if (PadRight)
			{
				text = text.PadRight(PadLength, PadChar);
			}

			return text;
		}

		/// <summary>
		/// Returns false on the first bad token, but settings from earlier tokens in the same
		/// specification stay set.
		/// </summary>
		public bool Parse(string format)
		{
			MatchCollection matches = _matchStringParams.Matches(format);
			foreach (Match match in matches)
			{
				string tokenText = match.Groups[1].Value;
				switch (tokenText)
				{                        
					case "U":
						UpperCase = true;
						break;
					case "L":
						LowerCase = true;
						break;
					case "PadLeft":
					case "PadRight":
						if (match.Groups[2].Captures.Count < 1)
						{
							return false;
						}

						if (!int.TryParse(match.Groups[2].Captures[0].Value, out int length))
						{
							return false;
						}

						// For example, "PadLeft(5,0)" sets length 5 and pad character '0', while
						// "PadRight(8)" pads with spaces. A length that is not an integer makes
						// Parse return false.
						PadLength = length;

						if (match.Groups[2].Captures.Count > 1)
						{
							string p = match.Groups[2].Captures[1].Value;
							PadChar = p[0];
							if (PadChar == '\\' && p.Length > 1)
							{
								PadChar = p[1];
							}
						}
						else
						{
							PadChar = ' ';
						}

						// Padding sides are exclusive. The last pad token decides the side and
						// overwrites the earlier length and character.
						PadLeft = tokenText == "PadLeft";
						PadRight = !PadLeft;
						break;
					default:
						// Any other token must parse as a simple slice. Only one slice is allowed,
						// so a second slice makes Parse return false.
						ISlice<CalcValue> slice = Slice.ParseSimple<CalcValue>(tokenText);
						if (slice != null)
						{
							if (TextSlice != null)
							{
								return false;
							}

							TextSlice = slice;
						}
						else
						{
							return false;
						}
						break;
				}
			}

			return true;
		}
	}
}
