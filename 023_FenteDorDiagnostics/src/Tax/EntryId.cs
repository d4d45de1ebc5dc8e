/*
 * Value type naming an entry by element reference, name and copy number. Two entries are equal
 * when their names and references match ignoring case and their copies are equal. Empty is the
 * default value, with null strings and copy 0.
 */
using System;
using System.Globalization;

namespace FenteDor.Diagnostics.Tax
{
	public struct EntryId : IEntryId
	{
		private string _elementReference;
		private string _entryName;
		private int    _copyNumber;

		public static readonly EntryId Empty = new EntryId();

		public EntryId( string elementreference, string entryName, int copyNumber )
		{
			_elementReference = elementreference;
			_entryName        = entryName;
			_copyNumber       = copyNumber;
		}

		public static bool operator == ( EntryId left, EntryId right ) 
		{
			return ( string.Compare( left._entryName, right._entryName, true, CultureInfo.InvariantCulture ) == 0 )
						&& (left.Copy == right.Copy) 
						&& string.Compare( left._elementReference, right._elementReference, true, CultureInfo.InvariantCulture ) == 0 ;
		}

		public static bool operator != ( EntryId left, EntryId right ) 
		{
			return !( left == right );
		}


		public override bool Equals( object obj )
		{
			return this == (EntryId) obj;
		}

		/// <summary>
		/// The element reference is left out of the hash. This stays consistent with ==, because
		/// equal values also have equal names and copies.
		/// </summary>
		public override int GetHashCode()
		{
			// Empty has a null name, which hashes to zero.
			return ( _entryName == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode( _entryName ) ) + Copy;
		}

		public string ElementReference
		{
			get { return _elementReference; }
		}

		/// <summary>
		/// Being a struct, these setters change only the copy they are called on.
		/// </summary>
		public string Name
		{
			get { return _entryName; }
			set { _entryName = value; }
		}

		public int Copy
		{
			get { return _copyNumber; }
			set { _copyNumber = value; }
		}

	}
}
