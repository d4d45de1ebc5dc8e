using System;
using System.Collections.Generic;
using FenteDor.Core;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Base for value lists that can also be found by an AldenoName string, on top of the name and
	/// description lookups of the parent class.
	/// </summary>
	public abstract class GeneratedNameDescAldenoName<TKey, T> : GeneratedNameDesc<TKey, T>
		where T : GeneratedNameDescAldenoName<TKey, T>
	{
		#region Private Fields
		private static readonly object _lockGuard = new Object();
		private static IDictionary<String, T> _lookupByAldenoName;
		#endregion Private Fields

		#region Instance Properties
		#region Public Properties
		public string AldenoName { get; protected set; }

		private static IDictionary<String, T> LookupByAldenoName {
			get {
				// The lookup is built once under the lock and then reused; a second thread must
				// not build a second copy.
				lock (_lockGuard) {
					if (_lookupByAldenoName == null) {
						// No comparer is given here, unlike the legacy-name lookup, so matching
						// uses the default string comparer of the lookup.
						_lookupByAldenoName = StaticFieldLookupGenerator.CreateLookup<String, T>( t => t.AldenoName );
					}
				}
				return _lookupByAldenoName;
			}
		}
		#endregion Public Properties
		#endregion Instance Properties

		#region Public Methods

		/// <summary>
		/// Throws ArgumentOutOfRangeException when no entry has this AldenoName.
		/// </summary>
		public static T ParseAldenoName( string aldenoName )
		{
			T result;
			if( LookupByAldenoName.TryGetValue( aldenoName, out result ) ) {
				return result;
			}
			throw new ArgumentOutOfRangeException( "aldenoName", aldenoName, string.Empty );
		}

		#endregion
	}
}
