/*
 * Adds an AldenoType string to GeneratedNameDesc, plus a lookup from that string to instance that
 * is built on first use under its own lock and then cached. ParseAldenoType uses this lookup and
 * throws ArgumentOutOfRangeException for a value with no match.
 */
using FenteDor.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using static System.String;

namespace Sollavo.Taxes.DataModel
{
	/// <summary>
	/// This variant adds AldenoType, which is restored and parsed the same way as AldenoName.
	/// </summary>
	[Serializable]
	public abstract class GeneratedNameDescAldenoType<TKey, T> : GeneratedNameDesc<TKey, T>
		where T : GeneratedNameDescAldenoType<TKey, T>
	{
		public string AldenoType { get; protected set; }

		protected GeneratedNameDescAldenoType() { }
		/// <summary>
		/// Sets only Id; the derived class must assign AldenoType itself, or the property stays
		/// null.
		/// </summary>
		protected GeneratedNameDescAldenoType(TKey id) => Id = id;

		/// <summary>
		/// The base constructor has already copied Name and Description, so this second lookup by
		/// the same Id only fills AldenoType.
		/// </summary>
		protected GeneratedNameDescAldenoType(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// AldenoType comes from the registered instance, not from the serialized data.
			AldenoType = LookupById[Id].AldenoType;
		}

		private static readonly object _lockGuard = new object();

		private static IDictionary<string, T> LookupByAldenoType
		{
			get
			{
				lock (_lockGuard)
					return _lookupByAldenoType ?? (_lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<string, T>(p => p.AldenoType));
			}
		}

		public static T ParseAldenoType(string aldenoType)
		{
			if (LookupByAldenoType.TryGetValue(aldenoType, out var instance))
				return instance;

			throw new ArgumentOutOfRangeException(nameof(aldenoType), aldenoType, Empty);
		}

		private static IDictionary<string, T> _lookupByAldenoType;
	}
}
