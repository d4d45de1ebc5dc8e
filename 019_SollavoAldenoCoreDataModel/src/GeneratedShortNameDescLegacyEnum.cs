/*
 * Adds a short name, description and legacy enumeration string to the Generated base. It finds an
 * entry by its legacy string through a dictionary that is built once, on first use, under a lock.
 */
using System;
using System.Collections.Generic;
using FenteDor.Core;

namespace Sollavo.Aldeno.Core.DataModel
{
	public abstract class GeneratedShortNameDescLegacyEnum<TKey, T> : Generated<TKey, T>
		where T : GeneratedShortNameDescLegacyEnum<TKey, T>
	{
		#region Private Fields
		private static readonly object _lockGuard = new Object();
		private static IDictionary<string, T> _lookupByLegacyEnumName;
		#endregion Private Fields

		#region Instance Properties
		#region Public Properties
		public string ShortName { get; protected set; }
		public string Description { get; protected set; }
		public string LegacyEnumeration { get; protected set; }
		#endregion Public Properties

		protected static IDictionary<string, T> LookupByLegacyEnumName {
			get {
				lock (_lockGuard) {
					if (_lookupByLegacyEnumName == null) {
						// StringComparer.Ordinal makes matching exact and case-sensitive, so
						// "etatx" does not find "etATX". Each closed T gets its own static
						// dictionary.
						_lookupByLegacyEnumName = StaticFieldLookupGenerator.CreateLookup<string, T>(t => t.LegacyEnumeration, StringComparer.Ordinal);
					}
				}
				return _lookupByLegacyEnumName;
			}
		}
		#endregion Instance Properties

		#region Public Methods

		public static T ParseLegacyName(string legacyName)
		{
			T result;
			if (LookupByLegacyEnumName.TryGetValue(legacyName, out result)) {
				return result;
			}
			throw new ArgumentOutOfRangeException("legacyName", legacyName, string.Empty);
		}


		public override string ToString()
		{
			// For example, IRSAustin gives "IRS-U - IRS Austin".
			return this.ShortName + " - " + this.Description;
		}

		#endregion
	}
}
