/*
 * Extends Generated with Name and Description, a case-sensitive ordinal lookup from Name to
 * instance used by ParseName, and a ToString that returns Name. ParseName throws
 * ArgumentOutOfRangeException when no instance has that exact name.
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
	public abstract class GeneratedNameDesc<TKey, T> : Generated<TKey, T> where T : GeneratedNameDesc<TKey, T>
	{
		public string Name { get; protected set; }
		public string Description { get; protected set; }

		private static readonly object _lockGuard = new object();

		private static IDictionary<string, T> LookupByName
		{
			get
			{
				lock (_lockGuard)
					return _lookupByName ?? (_lookupByName = StaticFieldLookupGenerator.CreateLookup<string, T>(p => p.Name, StringComparer.Ordinal));
			}
		}

		protected GeneratedNameDesc(TKey id) => Id = id;

		protected GeneratedNameDesc(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Only Id is in the stream, so Name and Description are copied from the instance
			// LookupById holds for it; an id missing from the lookup makes the indexer throw
			// KeyNotFoundException.
			var found = LookupById[Id];
			Name = found.Name;
			Description = found.Description;
		}

		protected GeneratedNameDesc() { }

		public static T ParseName(string name)
		{
			if (LookupByName.TryGetValue(name, out var instance))
				return instance;

			throw new ArgumentOutOfRangeException(nameof(name), name, Empty);
		}

		public override string ToString() => Name;

		private static IDictionary<string, T> _lookupByName;
	}
}
