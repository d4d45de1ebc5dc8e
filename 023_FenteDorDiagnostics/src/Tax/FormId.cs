/*
 * Value type naming a form by name and copy number, with the name compared ignoring case under the
 * invariant culture. Empty is the default value: a null name and copy 0.
 */
using System.Globalization;

namespace FenteDor.Diagnostics.Tax
{
	public struct FormId : IFormId
	{
		private string _formName;
		private int    _copyNumber;

		public static readonly FormId Empty = new FormId();

		public FormId( string formName, int copyNumber )
		{
			_formName   = formName;
			_copyNumber = copyNumber;
		}

		/// <summary>
		/// For example ("w2", 1) == ("W2", 1) is true and ("W2", 2) is false. Two null names also
		/// compare equal.
		/// </summary>
		public static bool operator == ( FormId left, FormId right ) 
		{
			return ( string.Compare( left._formName, right._formName, true, CultureInfo.InvariantCulture ) == 0 ) 
						&& ( left._copyNumber == right._copyNumber );
		}

		public static bool operator != ( FormId left, FormId right ) 
		{
			return !( left == right );
		}


		public override bool Equals( object obj )
		{
			return this == (FormId) obj;
		}

		public override int GetHashCode()
		{
			// Empty has a null name, which hashes as zero; names hash case-insensitively to match ==.
			return ( _formName == null ? 0 : System.StringComparer.InvariantCultureIgnoreCase.GetHashCode( _formName ) ) + _copyNumber;
		}

		/// <summary>
		/// Being a struct, these setters change only the copy they are called on.
		/// </summary>
		public string Name
		{
			get { return _formName; }
			set { _formName = value; }
		}

		public int Copy
		{
			get { return _copyNumber; }
			set { _copyNumber = value; }
		}

	}
}
