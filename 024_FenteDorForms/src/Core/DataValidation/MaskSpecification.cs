using System.Collections.Generic;
using System.Text;

namespace FenteDor.Forms.Core.DataValidation
{
	/// <summary>
	/// Represents a list of MaskCharacter nodes. Each MaskCharacter node is represented by a character set or
	/// a literal value. A character set holds a list of one or more character values that define what characters
	/// can be entered in that location. Here are some common examples of mask chracter sets:
	///    a-z          alphanumeric
	///    0-9          numeric only
	///    A-Z          letters only
	///    \\A-Z        needed to represent the uppercase letters.
	/// </summary>
	/// <remarks>
	/// Not every character represents a freeform mask charcter. For example, a dash or a space.
	/// Those characters would be represented as a static / literal value and are not character sets.
	/// 
	/// You add or create a MaskCharacter by parsing a mask string with the MaskParser. This creates
	/// one or more MaskCharacter instances depending on the mask specification. You can create a
	/// MaskCharacter manually by creating a CharSet instance and passing that along with the
	/// CharacterAttributes to MaskCharacter.
	/// </remarks>
	public class MaskSpecification
	{
		#region Member Variables
		
		// static common masks

		private List<MaskCharacter> _characters = new List<MaskCharacter>();
		/// <summary>
		/// Default is a single-character "0" mask expanded to 255 positions.
		/// </summary>
		static public MaskSpecification Default = Parse("0{!}").CloneExpanded(255);
		#endregion

		public MaskSpecification(IEnumerable<MaskCharacter> characters)
		{
			_characters = new List<MaskCharacter>(characters);
		}

		public ICollection<MaskCharacter> Characters
		{
			get { return _characters; }
		}

		public int Length
		{
			get { return _characters.Count; }
		}
		
		public MaskCharacter this[int index]
		{
			get { return _characters[index]; }
		}
		
		/// <summary>
		/// Returns if any of the characters are optional. Optional characters are those with {o} specified.
		/// </summary>
		public bool HasOptionalCharacters
		{
			get
			{
				foreach (MaskCharacter tmc in _characters)
					if (tmc.IsOptional)
						return true;
				return false;
			}
		}
		
		/// <summary>
		/// Returns the main part of the hint that is displayed when an input doesn't meet the requirements
		/// set by the CharacterSet.
		/// </summary>
		/// <example>
		/// If the mask is "\\(000-0000" then this results in "(nnn-nnnn".
		/// </example>
		public string Hint
		{
			get
			{
				StringBuilder sb = new StringBuilder(this.Length);

				foreach (MaskCharacter tmc in _characters)
				{
					if (tmc.IsLiteral)
						sb.Append(tmc.LiteralValue);
					else
						sb.Append(tmc.CharacterSet.Name);
				}

				return sb.ToString();
			}
		}
		
		/// <summary>
		/// Parses a string that represents a mask specification and then returns the result as
		/// a new MaskSpecification instance. The string determines how the MaskCharacters are
		/// set up.
		/// </summary>
        public static MaskSpecification Parse(string mask)
        {
            MaskParser tmp = new MaskParser();

            return new MaskSpecification(tmp.Parse(mask));
        }

		/// <summary>
		/// Returns a new deep copy MaskSpecification with any expandable characters set to the length given.
		/// If there is no expandable character specified in the MaskSpecification, it returns
		/// a deep copy that is identical to the current instance.
		/// </summary>
		/// <param name="length">
		/// The length to set the mask to. Any optional parameters specified will effect the
		/// actual length. If the length results in an invalid mask, then an exception will be thrown.
		/// </param>
		public MaskSpecification CloneExpanded(int length)
		{
			try
			{
				List<MaskCharacter> tmcl = new List<MaskCharacter>();

				foreach (MaskCharacter mc in _characters)
					tmcl.Add(mc.Clone());

				// The last position is checked for an offset first, so an offset position may
				// follow the expandable one.
				if (tmcl.Count > 0)
				{
					MaskCharacter offsetCharacter = null;

					MaskCharacter expandable = tmcl[tmcl.Count-1];
					if (expandable.IsOffset)
					{
						offsetCharacter = expandable;
						tmcl.RemoveAt(tmcl.Count-1);
						// With the offset position removed, the one before it is the candidate to
						// expand.
						expandable = tmcl[tmcl.Count-1];
					}

					if (expandable.IsExpandable)
					{
						// Remove the expandable status
						expandable.Attributes = expandable.Attributes & ~MaskCharacterAttributes.Expandable; 

						// The list grows by copies of the expandable position until it reaches the
						// requested length; a shorter length leaves it unchanged.
						while (tmcl.Count < length)
						{
							// New copy of processor to maintain unique object
							MaskCharacter copyExpandable = expandable.Clone();
			
							copyExpandable.Attributes = copyExpandable.Attributes & ~MaskCharacterAttributes.Expandable; 						
			
							tmcl.Add(copyExpandable);
						}
					}

					// If the last character is an offset, process it
					if (offsetCharacter != null)
					{
						// Insert the offset as the processor; the order will be the same due to the underlying nature of the Characters
						// collection
						int insertPoint = (tmcl.Count + offsetCharacter.OffsetValue) - 1;

						MaskCharacter tmp = offsetCharacter.Clone();
						tmp.Attributes = tmp.Attributes & ~MaskCharacterAttributes.CharacterOffset; // Remove attribute for this particular instance
						tmcl[insertPoint] = tmp;
					}
				}

				return new MaskSpecification(tmcl);
			}
			catch (System.Exception e)
			{
				throw new MaskException("Error processing mask with hint {0}", e, Hint);
			}
		}
	}
}
