/*
 * Sibling of GeneratedNameDesc rather than a subclass: it derives straight from Generated and
 * carries ShortName, Description and LegacyEnumeration. ParseLegacyName resolves an instance
 * through a cached ordinal lookup keyed on LegacyEnumeration. Deserialization restores all three
 * strings from the instance LookupById holds for the streamed Id.
 */
using FenteDor.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using static System.String;

namespace Sollavo.Taxes.DataModel
{
	[Serializable]
	public abstract class GeneratedShortNameDescLegacyEnum<TKey, T> : Generated<TKey, T> where T : GeneratedShortNameDescLegacyEnum<TKey, T>
	{
		public string ShortName { get; protected set; }
		public string Description { get; protected set; }
		public string LegacyEnumeration { get; protected set; }

		private static readonly object _lockGuard = new object();

		protected static IDictionary<string, T> LookupByLegacyEnumName
		{
			get
			{
				lock (_lockGuard)
					return _lookupByLegacyEnumName ?? (_lookupByLegacyEnumName = StaticFieldLookupGenerator.CreateLookup<string, T>(p => p.LegacyEnumeration, StringComparer.Ordinal));
			}
		}

		protected GeneratedShortNameDescLegacyEnum() { }

		protected GeneratedShortNameDescLegacyEnum(TKey id) => Id = id;
		protected GeneratedShortNameDescLegacyEnum(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			var found = LookupById[Id];
			ShortName = found.ShortName;
			Description = found.Description;
			LegacyEnumeration = found.LegacyEnumeration;
		}

		/// <summary>
		/// Matching is exact and case-sensitive: for EntityType, etIRSAndover matches IRSAndover's
		/// legacy name while ETIRSANDOVER does not and throws ArgumentOutOfRangeException.
		/// </summary>
		public static T ParseLegacyName(string legacyName)
		{
			if (LookupByLegacyEnumName.TryGetValue(legacyName, out var instance))
				return instance;

			throw new ArgumentOutOfRangeException(nameof(legacyName), legacyName, Empty);
		}

		/// <summary>
		/// For example, IRSAndover prints as IRS-A - IRS Andover.
		/// </summary>
		public override string ToString() => ShortName + " - " + Description;

		private static IDictionary<string, T> _lookupByLegacyEnumName;
	}
}
