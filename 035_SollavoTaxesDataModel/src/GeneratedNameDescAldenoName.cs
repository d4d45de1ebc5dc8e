using FenteDor.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using static System.String;

namespace Sollavo.Taxes.DataModel
{
	/// <summary>
	/// This variant adds AldenoName, which is looked up by exact key in the dictionary built by
	/// StaticFieldLookupGenerator.
	/// </summary>
	[Serializable]
	public abstract class GeneratedNameDescAldenoName<TKey, T> : GeneratedNameDesc<TKey, T>
		where T : GeneratedNameDescAldenoName<TKey, T>
	{
		public string AldenoName { get; protected set; }

		protected GeneratedNameDescAldenoName() { }

		protected GeneratedNameDescAldenoName(TKey id) => Id = id;

		protected GeneratedNameDescAldenoName(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// AldenoName is restored from the registered instance rather than from the stream, so
			// only Id has to round-trip.
			AldenoName = LookupById[Id].AldenoName;
		}

		private static readonly object _lockGuard = new object();

		private static IDictionary<string, T> LookupByAldenoName
		{
			get
			{
				// The lock ensures the lookup is built once even when several threads reach it
				// first at the same time.
				lock (_lockGuard)
					return _lookupByAldenoName ?? (_lookupByAldenoName = StaticFieldLookupGenerator.CreateLookup<string, T>(p => p.AldenoName));
			}
		}

		public static T ParseAldenoName(string aldenoName)
		{
			// A null aldenoName reaches TryGetValue. What happens then depends on the dictionary
			// type.
			if (LookupByAldenoName.TryGetValue(aldenoName, out var instance))
				return instance;

			throw new ArgumentOutOfRangeException(nameof(aldenoName), aldenoName, Empty);
		}

		private static IDictionary<string, T> _lookupByAldenoName;
	}
}
