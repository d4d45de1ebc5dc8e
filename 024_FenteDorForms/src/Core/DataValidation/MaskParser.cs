using System;
using System.Collections.Generic;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation
{
	/// <summary>
	/// Parses a string containing a mask and returns one or more MaskCharacter node instances,
	/// each node representing a CharacterSet or a literal value entered in the mask.
	/// </summary>
	/// <remarks>
	/// All masks are just one or more MaskCharacter instances. These nodes literal values and
	/// character sets. A character set is essentially a list of characters that are allowable
	/// in the given input postion for a mask.
	/// </remarks>
	internal sealed class MaskParser
	{
		#region Members
		
		private string _mask;
		private int _pos;
		private char _escapeChar = '\\';
		private char _leftBrace = '{';
		private char _rightBrace = '}';

		private List<MaskCharacter> _nodes = new List<MaskCharacter>();
		
		#endregion

		#region Implementation
		/// <summary>
		/// True one position before the last character, since _pos points at the character most
		/// recently read and starts at -1.
		/// </summary>
		private bool AtEnd
		{
			get { return _pos >= _mask.Length - 1; }
		}
		
		private char GetChar()
		{
			_pos++;
			return _mask[_pos];
		}

		private char PeekChar()
		{
			return _mask[_pos + 1];
		}

		private MaskCharacterAttributes ParseAttributes(out int offset)
		{
			MaskCharacterAttributes attr = MaskCharacterAttributes.None;
			char c;

			// Skips past the left brace that the caller found with PeekChar.
			GetChar();
			c = Char.ToLower(GetChar(), CultureInfo.InvariantCulture);
			
			offset = 0;
			int sign = 1;
			
			// A closing brace or the end of the mask stops the loop; a missing brace is not
			// reported.
			while (!AtEnd && c != _rightBrace)
			{
				// A minus sign applies to the digits that follow, e.g. "{-2}" gives offset -2.
				if (c == '-')
				{
					sign = -1;
					c = Char.ToLower(GetChar(), CultureInfo.InvariantCulture);					
				}
				
				if (Char.IsDigit(c))
				{
					String str = c.ToString();
					while (!AtEnd && c != _rightBrace)					
					{
						if (!Char.IsDigit(PeekChar()))
							break;
						
						c = GetChar();
						str += c;
					}
					
					// A run of digits too long for Int32 throws OverflowException here.
					offset = sign * Convert.ToInt32(str);
					
					attr |= MaskCharacterAttributes.CharacterOffset;
				}
				
				if (!AtEnd && c != _rightBrace)
				{
					switch (c)
					{
						case 'u':
							attr |= MaskCharacterAttributes.Uppercase;
							break;
						case 'l':
							attr |= MaskCharacterAttributes.Lowercase;
							break;
						case 'd':
							attr |= MaskCharacterAttributes.DisplayOnly;
							break;
						case 'o':
							attr |= MaskCharacterAttributes.Optional;
							break;
						case '!':
							attr |= MaskCharacterAttributes.Expandable;
							break;
					}
					// Letters that are not attribute letters are skipped without error.
					c = Char.ToLower(GetChar(), CultureInfo.InvariantCulture);
				}
			}

			return attr;
		}

		/// <summary>
		/// Parses the mask assigned to MaskParser and adds each new character set
		/// or character literal to the masterList.
		/// </summary>
		private void InternalParse()
		{
			// The offset is declared outside the loop and reset for each position, so positions
			// that have no braces carry no offset.
			int offset = 0;
			while (!AtEnd)
			{
				offset = 0;
				MaskCharacterAttributes attr = MaskCharacterAttributes.None;
				MaskCharacter mc = null;

				char c = GetChar();

				if (c == _escapeChar)
				{
					char masked = GetChar();

					// An escaped character may carry its own attribute block, e.g. "\({u}".
					if (!AtEnd && PeekChar() == _leftBrace)
						attr = ParseAttributes(out offset);

					mc = new MaskCharacter(masked, attr);
				}
				else
				{
					// Any character that is not escaped must name a known character set; otherwise
					// the whole mask is rejected.
					CharacterSet cs = CharacterSet.GetCharacterSet(c);
					if (cs == null)
						throw new MaskException(Properties.Resources.MaskUnknownCharacterSetName, c, _mask);

					if (!AtEnd && PeekChar() == _leftBrace)
						attr = ParseAttributes(out offset);

					mc = new MaskCharacter(cs, attr);
				}
				mc.OffsetValue = offset;
				_nodes.Add(mc);
			}

			ValidateExpandable();
		}

		/// <summary>
		/// An expandable position must be last, or second to last when followed by an offset
		/// position, because CloneExpanded grows only the tail.
		/// </summary>
		private void ValidateExpandable()
		{
			for (int i=0; i<_nodes.Count; i++)
			{
				if (_nodes[i].IsExpandable && i != (_nodes.Count - 1))
				{
					if (i != (_nodes.Count - 2) || !_nodes[i+1].IsOffset)
						throw new MaskException(Properties.Resources.MaskExpandedEntryOnLastCharOnly);
				}
			}

		}
		
		#endregion Impementation

		#region Public members

		/// <summary>
		/// Parses the typed mask and returns the list of MaskCharacter nodes it describes.
		/// </summary>
		public IList<MaskCharacter> Parse(string mask)
		{
			// The parser keeps its state in fields, so one instance must not be used by two
			// threads at once.
			_nodes.Clear();
			_mask = mask;
			_pos = -1;

			try
			{
				InternalParse();

				// A copy is returned because the finally block clears the working list.
				return new List<MaskCharacter>(_nodes);
			}
			finally
			{
				_nodes.Clear();
				_mask = string.Empty;
			}
		}
		#endregion
	}
}
