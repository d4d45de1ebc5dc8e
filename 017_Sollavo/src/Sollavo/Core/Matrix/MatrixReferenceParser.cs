/*
 * Converts between A1-style cell and range text and MatrixPos and MatrixRange values, and splits
 * or builds references qualified by a form and a sheet. Parsing walks a cursor: the StringToRef
 * overloads advance a shared strPos through optional '$' marks, column letters and row digits. The
 * whole-string overloads then require the cursor to have reached the end of the text. Formatting
 * runs the other way: ColNumToString and A1Reference write letters and digits, and
 * FormSheetToString adds the brackets and single-quote escaping that ParseRef undoes.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace Sollavo.Core.Matrix
{
	/// <summary>
	/// Class with various methods used to convert string representation of reference
	/// to object model.
	/// </summary>
	public static class MatrixReferenceParser
	{
		/// <summary>
		/// Throws ArgumentOutOfRangeException outside 1–65536; because of the Conditional
		/// attribute, calls to it are compiled only when DEBUG is defined.
		/// </summary>
		[Conditional ("DEBUG")]
		static void CheckRowInRange (int row)
		{
			if (row < 1 || row > 65536)
				throw new ArgumentOutOfRangeException ("row", "Row out of range 1-65536");
		}

		[Conditional ("DEBUG")]
		static void CheckColInRange (int col)
		{
			if (col < 1 || col > 65536)
				throw new ArgumentOutOfRangeException ("col", "Column out of range 1-65536");
		}

		/// <summary>
		/// Checks the column first, so when both values are bad the column is the one reported.
		/// </summary>
		[Conditional ("DEBUG")]
		static void CheckRowAndColInRange (int row, int col)
		{
			CheckColInRange (col);
			CheckRowInRange (row);
		}


		/// <summary>
		/// Advances strPos by one only when the character there is c; at or past the end it returns
		/// false and leaves strPos alone, which lets callers probe for optional '$' and ':' marks.
		/// </summary>
		static bool ConsumeCharacter (string str, ref int strPos, char c)
		{
			if (strPos < str.Length && str [strPos] == c)
			{
				strPos++;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Maps an ASCII letter of either case to 1–26, with a or A as 1 and z or Z as 26, and
		/// anything else, including non-ASCII letters, to -1.
		/// </summary>
		static int LetterToColNum (char c)
		{
			if (c >= 'a' && c <= 'z')
				return c - 'a' + 1;
			else if (c >= 'A' && c <= 'Z')
				return c - 'A' + 1;
			else
				return -1;
		}

		/// <summary>
		/// Reads one or two column letters at strPos and returns the 1-based column, or -1. Two
		/// letters combine as first*26+second, so "AB" gives 1*26+2 = 28 and "IV" gives 9*26+22 =
		/// 256, the largest value accepted. On failure strPos may already have moved past letters
		/// it read.
		/// </summary>
		static int StringToColNum (string str, ref int strPos)
		{
			int res = -1;
			if (strPos < str.Length)
			{
				res = LetterToColNum (str[strPos]);
				if (res <= 0)
					return -1;
				
				strPos++;
			}
			if (strPos < str.Length)
			{
				int tmp = LetterToColNum (str[strPos]);
				if (tmp <= 0)
				{
					// A non-letter such as a digit or '$' ends the column after one letter; a
					// letter outside A–Z rejects the whole column.
					if (Char.IsLetter(str[strPos]))
						return -1;
					else 
						return res;
				}
				else
				{
					strPos++;
					res = res*26 + tmp;
					if (res > 256)
						return -1;
				}
			}
			// Column text is at most two letters, so a letter right after them, as in "ABC1",
			// fails the parse.
			if (strPos < str.Length && Char.IsLetter (str[strPos]))
				return -1;

			return res;
		}

		/// <summary>
		/// Returns the row if the digit run at strPos lies in 1–65536, else -1. strPos moves past
		/// the digits only on success; no digits, 0, or a number too large for Int32 leaves it
		/// unchanged.
		/// </summary>
		static int StringToRowNum (string str, ref int strPos)
		{
			int endPos = strPos;
			int res = -1;
			for (; endPos < str.Length && Char.IsDigit (str[endPos]); endPos++)
			{
			}
			if (endPos > strPos)
			{
				if (Int32.TryParse(str.Substring(strPos, endPos - strPos), out res))
				{
					if (res < 1 || res > 65536)
						res = -1;

					else
						strPos += (endPos - strPos);
				}
				else
					res = -1;
			}

			return res;
		}

		/// <summary>
		/// Names made only of ASCII letters, digits, '_' and '.' can be written bare; any other
		/// character, such as a space, forces quoting.
		/// </summary>
		static readonly Regex _notNeedQuotes = new Regex ("^[_a-zA-Z0-9.]*$");

		/// <summary>
		/// Parses [$]letters[$]digits at strPos, so "$B7" gives column 2 absolute and row 7
		/// relative. Both flags are assigned before any early return because they are out
		/// parameters. On failure matrixPos is InvalidCell and strPos may be left partway through
		/// the text.
		/// </summary>
		public static bool StringToRef (string str, ref int strPos, out MatrixPos matrixPos, out bool rowAbs, out bool colAbs)
		{
			rowAbs = false;
			colAbs = ConsumeCharacter (str, ref strPos, '$');
			int colNum = StringToColNum (str, ref strPos);
			if (colNum <= 0)
			{
				matrixPos = MatrixPos.InvalidCell;
				return false;
			}
			rowAbs = ConsumeCharacter (str, ref strPos, '$');
			int rowNum = StringToRowNum (str, ref strPos);
			if (rowNum <= 0)
			{
				matrixPos = MatrixPos.InvalidCell;
				return false;
			}

			// the 'parsed' is valid here
			matrixPos = new MatrixPos (rowNum, colNum);
			return true;
		}

		public static bool StringToRef (string str, ref int strPos, out MatrixPos matrixPos)
		{
			bool b;
			// Both absolute flags go into the same throwaway variable; only the position is
			// returned.
			return StringToRef (str, ref strPos, out matrixPos, out b, out b);
		}

		public static bool StringToRef (string str, out MatrixPos matrixPos)
		{
			int strPos = 0;
			bool rowAbs, colAbs;
			// Succeeds only when the reference fills the whole string, so "A1" passes while "A1 "
			// or "A1:B2" returns false.
			if (StringToRef (str, ref strPos, out matrixPos, out rowAbs, out colAbs))
			{
				if (strPos != str.Length)
					return false;
				return true;
			}
			return false;
		}

		public static bool StringToRef (string reference, out MatrixRange range, bool allowSingleCellRef)
		{
			int strPos = 0;
			return StringToRef (reference, ref strPos, out range, allowSingleCellRef) &&
				strPos == reference.Length;
		}

		/// <summary>
		/// Parses a cell, then an optional ':' and a second cell; '$' marks are accepted but
		/// dropped. Without ':' the result is the one-cell range pos1 to pos1 if allowSingleCellRef
		/// is true, otherwise a failure. "A1:" always fails because ':' is consumed and no cell
		/// follows.
		/// </summary>
		public static bool StringToRef (string reference, ref int strPos, out MatrixRange range,
			bool allowSingleCellRef)
		{
			MatrixPos pos1;
			if (!StringToRef (reference, ref strPos, out pos1))
			{
				range = MatrixRange.InvalidRange;
				return false;
			}

			MatrixPos pos2;
			if (ConsumeCharacter (reference, ref strPos, ':'))
			{
				if (!StringToRef (reference, ref strPos, out pos2))
				{
					range = MatrixRange.InvalidRange;
					return false;
				}
			}
			else
			{
				if (allowSingleCellRef)
					pos2 = pos1;
				else
				{
					range = MatrixRange.InvalidRange;
					return false;
				}
			}
			range = new MatrixRange (pos1, pos2);
			return true;
		}

		public static bool StringToRef (string reference, out MatrixRange range, out bool row1Abs, out bool col1Abs,
			out bool row2Abs, out bool col2Abs, bool allowSingleCellRef)
		{
			int strPos = 0;
			return StringToRef (reference, ref strPos, out range, out row1Abs, out col1Abs, out row2Abs, out col2Abs,
				allowSingleCellRef) && strPos == reference.Length;
		}

		/// <summary>
		/// Uses the same grammar as the flag-less range parser but reports the '$' marks of both
		/// corners. For a single-cell reference the second corner copies pos1 and its flags.
		/// </summary>
		public static bool StringToRef (string reference, ref int strPos, out MatrixRange range, out bool row1Abs,
			out bool col1Abs, out bool row2Abs, out bool col2Abs, bool allowSingleCellRef)
		{
			MatrixPos pos1;
			if (!StringToRef (reference, ref strPos, out pos1, out row1Abs, out col1Abs))
			{
				range = MatrixRange.InvalidRange;
				row2Abs = false;
				col2Abs = false;
				return false;
			}

			MatrixPos pos2;
			if (ConsumeCharacter (reference, ref strPos, ':'))
			{
				if (!StringToRef (reference, ref strPos, out pos2, out row2Abs, out col2Abs))
				{
					// The failed second parse has already assigned row2Abs and col2Abs, so only
					// range is set here.
					range = MatrixRange.InvalidRange;
					return false;
				}
			}
			else
			{
				if (allowSingleCellRef)
				{
					pos2 = pos1;
					row2Abs = row1Abs;
					col2Abs = col1Abs;
				}
				else
				{
					range = MatrixRange.InvalidRange;
					row2Abs = false;
					col2Abs = false;
					return false;
				}
			}
			range = new MatrixRange (pos1, pos2);
			return true;
		}

		/// <summary>
		/// Parses external reference into its components.
		/// </summary>
		/// <param name="source">External reference to parse</param>
		/// <param name="form">Address of the Form (can be empty).</param>
		/// <param name="formOrSheet">Either Form name or sheet name.</param>
		/// <param name="reference">Address within the sheet.</param>
		public static void ParseRef (string source, out string form, out string formOrSheet, out string reference)
		{
			// Splits at the last '!', so the reference part never contains '!'. Example:
			// "'[Book]My Sheet'!$A$1" gives reference "$A$1", form "Book" and formOrSheet "My
			// Sheet". Text with no '!' is all reference.
			int exStr = source.LastIndexOf ('!');
			if (exStr < 0)
			{
				// internal reference like A1
				reference = source;
				form = string.Empty;
				formOrSheet = string.Empty;
				return;
			}
			else
				reference = source.Substring (exStr + 1);

			// First clarify is there a Form name at the beginning or not
			source = source.Substring (0, exStr);

			int quote1 = source.IndexOf ('\'');
			int quote2 = source.LastIndexOf ('\'');
			if (quote1 >= 0)
			{
				// It is quoted form, convert it to SheetName
				source = source.Substring (1, source.Length - 2);
				source = source.Replace ("''", "'");
			}

			int perc1 = source.IndexOf ('[');
			int perc2 = source.IndexOf (']');
			if (perc1 >= 0)
			{
				// Even quoted form name is enclosed in '[' ']'
				form = source.Substring (1, perc2 - 1);
				formOrSheet = source.Substring (perc2 + 1);
			}
			else
			{
				form = string.Empty;
				formOrSheet = source;
			}
		}

		/// <summary>
		/// Appends a 1-based column's letters to buff and returns the same builder. On the 0-based
		/// value, 26–255 get a leading '@'+col/26 ('@' precedes 'A'), then 'A'+col%26 follows.
		/// Column 28 becomes 27, giving "AB"; 256 gives "IV"; 0 or below appends nothing.
		/// </summary>
		static StringBuilder ColNumToString (ref StringBuilder buff, int col)
		{
			col--;		// convert from 1-based to 0-based

			// put separate codes here, without any optimizations
			if (col > 25 && col < 256)
			{
				buff.Append ((char) ('@' + col/26));
			}

			// A-Z
			if (col >= 0)
			{
				buff.Append ((char) ('A' + col%26));
			}

			return buff;
		}

		public static string ColNumToString (int col)
		{
			var buff = new StringBuilder ();
			return ColNumToString (ref buff, col).ToString ();
		}

		/// <summary>
		/// Writes the column before the row, so (true, 5, false, 3) gives "C$5"; the row is
		/// appended as given.
		/// </summary>
		public static string A1Reference (bool rowAbs, int row, bool colAbs, int col)
		{
			StringBuilder buff = new StringBuilder ();
			if (colAbs)
				buff.Append ('$');
			ColNumToString (ref buff, col);
			if (rowAbs)
				buff.Append ('$');
			buff.Append (row);
			return buff.ToString ();
		}

		public static bool SheetNeedsQuotes (string sheetAndOrForm)
		{
			return !_notNeedQuotes.IsMatch (sheetAndOrForm);
		}

		static string EscapeSingleQuotes (string txt)
		{
			return txt.Replace ("'", "''");
		}

		/// <summary>
		/// Doubles each quote inside and wraps the result in quotes, so Bob's becomes 'Bob''s'.
		/// </summary>
		public static string QuoteSheetName (string sheetAndOrForm)
		{
			return "'" + EscapeSingleQuotes (sheetAndOrForm) + "'";
		}

		static string QuoteSheetIfNeeded (string sheetAndOrForm)
		{
			return SheetNeedsQuotes (sheetAndOrForm) ? QuoteSheetName (sheetAndOrForm) : sheetAndOrForm;
		}

		/// <summary>
		/// With both names the form goes in brackets before the sheet, and the pair is quoted as a
		/// whole if either part needs it: ("Book", "My Sheet") gives '[Book]My Sheet'. With only
		/// one name, that name is returned alone, quoted if needed, without brackets.
		/// </summary>
		public static string FormSheetToString (string form, string formOrSheet)
		{
			if (string.IsNullOrEmpty (form))
				return string.IsNullOrEmpty (formOrSheet) ? string.Empty : QuoteSheetIfNeeded (formOrSheet);
			if (string.IsNullOrEmpty (formOrSheet))
				return QuoteSheetIfNeeded (form);
			if (SheetNeedsQuotes (form) || SheetNeedsQuotes (formOrSheet))
				return QuoteSheetName ("[" + form + "]" + formOrSheet);
			return "[" + form + "]" + formOrSheet;
		}

		/// <summary>
		/// Adds the qualifier and '!' only when form or sheet is non-empty, so ("", "Sheet1", "B2")
		/// gives "Sheet1!B2", which ParseRef splits back into the same three parts.
		/// </summary>
		public static string BuildRef (string form, string formOrSheet, string reference)
		{
			return string.IsNullOrEmpty (form) && string.IsNullOrEmpty (formOrSheet) ? 
				reference : 
				FormSheetToString (form, formOrSheet) + "!" + reference;
		}
	}
}
