/*
 * Describes one position of an input mask: either a character set or a single literal, plus flag
 * attributes for case, optional, display-only, expandable and an offset. Matches tests an input
 * character against the position, ToString writes it back in brace notation, and Clone copies it
 * through the constructors.
 */
using System;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation
{
	/// <summary>
	/// A single position in a mask: either a character set or a literal value, with its attributes.
	/// </summary>
	public class MaskCharacter
	{
		#region Member Variables

		private CharacterSet _characterSet;
		private char _literalValue;
		private MaskCharacterAttributes _attributes;
		private int _offsetValue;

		#endregion

		/// <summary>
		/// A character-set position leaves LiteralValue as '\0'.
		/// </summary>
		public MaskCharacter(CharacterSet charSet, MaskCharacterAttributes attributes)
		{
			_characterSet = charSet;
			_attributes = attributes;

			if (IsLowercase && IsUppercase)
				throw new MaskException(Properties.Resources.MaskBothUpperAndLowerCaseNotAllowed);
		}

		public MaskCharacter(CharacterSet characterSet)
			: this(characterSet, MaskCharacterAttributes.None)
		{
		}

		/// <summary>
		/// The Literal flag is forced on and the literal is case-folded here. With {u}, a literal
		/// 'a' is stored as 'A', and Matches('a') then returns false.
		/// </summary>
		public MaskCharacter(char literalValue, MaskCharacterAttributes attributes)
		{
			_attributes = attributes;
			_attributes |= MaskCharacterAttributes.Literal;

			if (IsLowercase && IsUppercase)
				throw new MaskException(Properties.Resources.MaskBothUpperAndLowerCaseNotAllowed);

			_literalValue = literalValue;
			if (IsUppercase)
				_literalValue = Char.ToUpper(literalValue, CultureInfo.CurrentCulture);
			else if (IsLowercase)
				_literalValue = Char.ToLower(literalValue, CultureInfo.CurrentCulture);
		}

		public char LiteralValue
		{
			get { return _literalValue; }
		}

		public CharacterSet CharacterSet
		{
			get { return _characterSet; }
		}

		public MaskCharacterAttributes Attributes
		{
			get { return _attributes; }
			internal set { _attributes = value; }
		}

		public bool IsDisplayOnly
		{
			get { return (_attributes & MaskCharacterAttributes.DisplayOnly) == MaskCharacterAttributes.DisplayOnly; }
		}

		public bool IsLowercase
		{
			get { return (_attributes & MaskCharacterAttributes.Lowercase) == MaskCharacterAttributes.Lowercase; }
		}

		public bool IsUppercase
		{
			get { return (_attributes & MaskCharacterAttributes.Uppercase) == MaskCharacterAttributes.Uppercase; }
		}

		public bool IsOptional
		{
			get { return (_attributes & MaskCharacterAttributes.Optional) == MaskCharacterAttributes.Optional; }
		}

		public bool IsLiteral
		{
			get { return (_attributes & MaskCharacterAttributes.Literal) == MaskCharacterAttributes.Literal; }
		}

		public bool IsExpandable
		{
			get { return (_attributes & MaskCharacterAttributes.Expandable) == MaskCharacterAttributes.Expandable; }
		}

		public bool IsOffset
		{
			get { return (_attributes & MaskCharacterAttributes.CharacterOffset) == MaskCharacterAttributes.CharacterOffset; }
		}

		public int OffsetValue
		{
			get { return _offsetValue; }
			set
			{
				// A nonzero offset also sets CharacterOffset, but setting zero leaves the flag as
				// it was, so IsOffset can stay true with OffsetValue 0.
				if (value != 0)
					_attributes |= MaskCharacterAttributes.CharacterOffset;
				_offsetValue = value;
			}
		}

		public override string ToString()
		{
			string attributeText = string.Empty;

			// Uppercase is written in preference to lowercase, and the constructors already reject
			// the two together. Example: a literal '-' with {o} and offset -2 prints "\-{o-2}".
			if (IsUppercase)
				attributeText += "u";
			else if (IsLowercase)
				attributeText += "l";

			if (IsOptional)
				attributeText += "o";

			if (IsDisplayOnly)
				attributeText += "d";

			if (IsExpandable)
				attributeText += "!";

			if (IsOffset)
				attributeText += OffsetValue.ToString();

			if (attributeText.Length > 0)
				attributeText = "{" + attributeText + "}";

			string literalText = string.Empty;
			if (IsLiteral)
				literalText = "\\" + _literalValue;

			return literalText + attributeText;
		}

		public MaskCharacter Clone()
		{
			MaskCharacter copy;

			// Copying through the constructors reapplies the case checks and folding. The
			// attributes already carry any CharacterOffset flag, and OffsetValue is copied
			// afterwards.
			if (IsLiteral)
				copy = new MaskCharacter(LiteralValue, Attributes);
			else
				copy = new MaskCharacter(this.CharacterSet, Attributes);

			copy.OffsetValue = _offsetValue;
			return copy;
		}

		public bool Matches(char c)
		{
			// Literals compare by exact char value with no case folding, while character sets
			// defer to CharIsInSet.
			if (IsLiteral)
				return c.CompareTo(LiteralValue) == 0;

			return _characterSet.CharIsInSet(c);
		}
	}
}
