/*
 * Same typed-list pattern for int values: members forward to the base List, reads cast back to
 * int, and CheckType accepts only boxed int, throwing ArgumentException otherwise.
 */
using System;
using System.Globalization;

namespace FenteDor.Diagnostics.Core
{
	public class IntegerCollection: TypedCollection, IIntegerCollection
	{
		protected override void CheckType( object value )
		{
			if ( !(value is int) )
				throw new ArgumentException( string.Format(
					                             CultureInfo.InvariantCulture, "value must be of {0} type.",
					                             typeof( int ).ToString() ) );
		}

		#region IIntegerCollection Members

		public int this[int index]
		{
			get
			{
				// Unboxing cast; any element that is not an int would throw InvalidCastException
				// here.
				return (int)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// Goes through the base's ICollection.CopyTo, which fills the int array starting at index.
		/// </summary>
		public void CopyTo( int[] array, int index )
		{
			((System.Collections.ICollection)this).CopyTo( array, index );
		}

		public int Add( int value )
		{
			return List.Add( value );
		}

		public int IndexOf( int value )
		{
			return List.IndexOf( value );
		}

		public void Insert( int index, int value )
		{
			List.Insert( index, value );
		}

		public void Remove( int value )
		{
			List.Remove( value );
		}

		public bool Contains( int value )
		{
			return List.Contains( value );
		}
		#endregion
	}
} //! FenteDor.Diagnostics.Core
