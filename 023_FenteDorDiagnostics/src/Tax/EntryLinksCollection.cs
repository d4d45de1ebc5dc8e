/*
 * Typed list of IEntryLink objects on TypedCollection. Members forward to the base List with a
 * cast on read, and CheckType rejects values that are not IEntryLink with an ArgumentException. A
 * second Add overload builds the link from raw names and copy numbers.
 */
using System;
using System.Globalization;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class EntryLinksCollection: TypedCollection, IEntryLinksCollection
	{
		protected override void CheckType( object value )
		{
			if ( !(value is IEntryLink) )
				throw new ArgumentException( string.Format(
					                             CultureInfo.InvariantCulture, "value must be of {0} type.",
					                             typeof( IEntryLink ).ToString() ) );
		}

		#region IEntryLinksCollection Members

		public IEntryLink this[int index]
		{
			get
			{
				return (IEntryLink)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
		public void CopyTo( IEntryLink[] array, int index )
		{
			((System.Collections.ICollection)this).CopyTo( array, index );
		}

		public int Add( IEntryLink value )
		{
			return List.Add( value );
		}

		/// <summary>
		/// Wraps formName and formCopy in a FormId, and elementReference, entryName and entryCopy
		/// in an EntryId. EntryLink.CreateEntryLink combines them with moduleName, and the method
		/// returns the new link's index in the list.
		/// </summary>
		public int Add( string elementReference, string moduleName, string formName, int formCopy,
		                string entryName, int entryCopy )
		{
			FormId fid = new FormId( formName, formCopy );
			EntryId eid = new EntryId( elementReference, entryName, entryCopy );
			IEntryLink link = EntryLink.CreateEntryLink( moduleName, fid, eid );

			return List.Add( link );
		}

		public int IndexOf( IEntryLink value )
		{
			return List.IndexOf( value );
		}

		public void Insert( int index, IEntryLink value )
		{
			List.Insert( index, value );
		}

		public void Remove( IEntryLink value )
		{
			List.Remove( value );
		}

		public bool Contains( IEntryLink value )
		{
			return List.Contains( value );
		}
		#endregion
	}

} //! FenteDor.Diagnostics.Tax
