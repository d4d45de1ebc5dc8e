/*
 * Strongly typed list of IDiagnosticResult objects built on TypedCollection. Each typed member
 * forwards to the base's non-generic List and casts on read. CheckType rejects any other type with
 * an ArgumentException that names the interface.
 */
using System;
using System.Globalization;

namespace FenteDor.Diagnostics.Core
{
	public class DiagnosticResultsCollection: TypedCollection, IDiagnosticResultsCollection
	{
		protected override void CheckType( object value )
		{
			if ( !(value is IDiagnosticResult) )
				throw new ArgumentException( string.Format(
					                             CultureInfo.InvariantCulture, "value must be of {0} type.",
					                             typeof( IDiagnosticResult ).ToString() ) );
		}

		#region IDiagnosticResultsCollection Members

		public IDiagnosticResult this[int index]
		{
			get
			{
				return (IDiagnosticResult)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// Delegates to the base's ICollection.CopyTo, so array bounds and capacity errors come
		/// from that implementation.
		/// </summary>
		public void CopyTo( IDiagnosticResult[] array, int index )
		{
			((System.Collections.ICollection)this).CopyTo( array, index );
		}

		/// <summary>
		/// Returns the index of the added item as reported by List.Add.
		/// </summary>
		public int Add( IDiagnosticResult result )
		{
			return List.Add( result );
		}

		public int IndexOf( IDiagnosticResult result )
		{
			return List.IndexOf( result );
		}

		public void Insert( int index, IDiagnosticResult result )
		{
			List.Insert( index, result );
		}

		public void Remove( IDiagnosticResult result )
		{
			List.Remove( result );
		}

		public bool Contains( IDiagnosticResult result )
		{
			return List.Contains( result );
		}
		#endregion
	}
} //! FenteDor.Diagnostics.Core
