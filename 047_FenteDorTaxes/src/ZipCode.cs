/*
 * Holds a US zip code as a five-digit part and an optional four-digit part. The string constructor
 * checks the raw text against the regex, strips dashes, spaces and underscores, checks again, then
 * splits the result, so 12345-6789 becomes 12345 and 6789. Text that is empty or made only of
 * formatting characters passes and leaves both parts empty. An invalid string throws
 * ArgumentException.
 */
using System;
using System.Text.RegularExpressions;

namespace FenteDor.Taxes
{
    /// <summary>
    /// Represents a US Zip Code (5 digits with an optional 4 digit extension).
    /// </summary>
    [Serializable]
	public class ZipCode
	{
        #region [ Private Members ]

        /// <summary>
        /// Characters ignored when deciding whether input is blank; a value made only of these
        /// counts as an empty zip.
        /// </summary>
        private static readonly string _formatingChars = "_ -";
        /// <summary>
        /// Five digits, an optional dash or space, then four digits, four underscore-or-space
        /// placeholders, or nothing, so 12345 ____ is accepted as a five-digit zip.
        /// </summary>
        private static readonly Regex _validationRegex = new Regex(@"\A(?<Zip>\d{5})[- ]?((?<Sub>\d{4})?|([_ ]{4})?)\z");
        private string _zip5 = string.Empty;
        private string _zip4 = string.Empty;

		#endregion [ Private Members ]

		#region [ Construction ]

        /// <summary>
        /// A static empty Zip Code.
        /// </summary>
        public static ZipCode Empty = new ZipCode();
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ZipCode( )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ZipCode( String value )
		{
			SetValue( value );
		}

		#endregion [ Construction ]

		#region [ Private Methods ]

		/// <summary>
        /// Sets the Zip Code value
		/// </summary>
        private void SetValue(String value)
        {
            String cleanValue = RemoveZipCodeFormatting(value);

            if (cleanValue.Length > 0)
            {
                ValidateZipCode(cleanValue, true);
            }

            if (cleanValue.Length > 5)
            {
                // Keeps the first five characters, e.g. 123456789 gives 12345.
                _zip5 = cleanValue.Remove(5, 4);
            }
            else
            {
                _zip5 = cleanValue;
            }
            if (cleanValue.Length == 9)
            {
                // Drops the first five characters, so 123456789 gives 6789; for a five-digit value
                // _zip4 stays empty.
                _zip4 = cleanValue.Remove(0, 5);
            }
		}

        /// <summary>
		/// Removes dashes, spaces and underscores from Zip Code.
		/// </summary>
		private static String RemoveZipCodeFormatting(String value)
		{
            ValidateZipCode(value, true);

			return value.Replace( "-", "" ).Replace( " ", "" ).Replace( "_", "" );
		}

        #endregion [ Private Methods ]

		/// <summary>
		/// Assures the Zip Code is of proper format and length.
		/// </summary>
		private static bool ValidateZipCode( String zipCodeIn, bool throwException )
		{
            // A blank or formatting-only value skips the regex and is accepted; the regex runs on
            // whitespace-trimmed text.
            if (0 != zipCodeIn.Trim(_formatingChars.ToCharArray()).Length &&
                false == _validationRegex.Match(zipCodeIn.Trim()).Success)
            {
                if (true == throwException)
                {
                    throw new ArgumentException("Invalid ZipCode, only the following formats are accepted: nnnnn and nnnnn-nnnn");
                }
                else
                {
                    return false;
                }
            }

            return true;
		}

		#region [ Public Properties ]

        /// <summary>
        /// Returns a clean Zip Code
        /// </summary>
        public String Value
		{
            get { return _zip5 + _zip4; }
		}

        /// <summary>
        /// Returns a format with dash Zip Code
        /// </summary>
        public String FormattedValue
        {
            get
            {
                string zip = _zip5;
                
                if (_zip4.Length > 0)
                {
                    // For example, 12345 and 6789 give 12345-6789; with no Zip4 the result is just
                    // 12345.
                    zip = zip + "-" + _zip4;
                }

                return zip;
            }
        }

		/// <summary>
        /// Returns the Zip 5. 
		/// </summary>
        public String Zip5
		{
			get { return _zip5; }
		}

        /// <summary>
        /// Returns the Zip 4.
        /// </summary>
        public String Zip4
        {
            get { return _zip4; }
        }

		#endregion [ Public Properties ]

		#region [ Public Methods ]

		/// <summary>
        /// IsValid returns False if Zip Code is invalid.
		/// </summary>
		public static bool IsValid( String zipCode )
		{
            // Same check as construction, but returns false rather than throwing; formatting-only
            // input returns true.
            return ValidateZipCode(zipCode, false);
		}

		#endregion [ Public Methods ]

		#region [ Overridden Operators ]

        /// <summary>
        /// Lets a string be assigned where a ZipCode is expected; text the regex rejects throws
        /// ArgumentException here.
        /// </summary>
        public static implicit operator ZipCode(String value)
		{
			return new ZipCode( value );
		}
														
        public static implicit operator String(ZipCode value)
		{
			return value.Value;
		}

		public static bool operator == ( ZipCode x, ZipCode y )
		{
			if( Object.ReferenceEquals( x, null ) && Object.ReferenceEquals( y, null ) )
			{
				return true;
			}
			else if( Object.ReferenceEquals( x, null ) && !Object.ReferenceEquals( y, null ) )
			{
				return false;
			}
			else if( !Object.ReferenceEquals( x, null ) && Object.ReferenceEquals( y, null ) )
			{
				return false;
			}

			// Both sides are non-null here, so the unformatted digit strings are compared,
			// ignoring case.
			return String.Compare( x.Value, y.Value, true ) == 0;
		}

		public static bool operator != ( ZipCode x, ZipCode y )
		{
			return !( x == y );
		}

		public bool Equals( ZipCode obj )
		{
			return this == obj;
		}

		public override bool Equals( object obj )
		{
			ZipCode objRef = obj as ZipCode;

			// Uses the overloaded == against null; when obj is not a ZipCode, a string is parsed
			// instead, so Equals("12345-6789") matches a zip built from 123456789.
			if( objRef == default( ZipCode ) )
			{
				String temp = obj as String;

				if( temp == null )
					return false;

				objRef = new ZipCode( temp );
			}

			return String.Compare( Value, objRef.Value, true ) == 0;
		}

		public override int GetHashCode()
		{
			// Hashes the unformatted digits, so zips that compare equal by Value share a hash.
			return Value.GetHashCode();
		}

		#endregion [ Overridden Operators ]
	}
}
