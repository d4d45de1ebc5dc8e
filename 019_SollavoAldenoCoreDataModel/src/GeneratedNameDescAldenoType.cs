/*
 * Adds an AldenoType code to the name/description base and resolves entries from that code. The
 * lookup goes through a dictionary that is built once per closed type T, under a lock.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public abstract class GeneratedNameDescAldenoType<TKey, T> : GeneratedNameDesc<TKey, T> where T : GeneratedNameDescAldenoType<TKey, T>
	{
		/// <summary>
		/// A generic class has its static fields once per T, so Bank gets its own lock and its own
		/// dictionary.
		/// </summary>
		private static readonly object _lockGuard = new object();
		private static System.Collections.Generic.IDictionary<string, T> _lookupByAldenoType;
		protected GeneratedNameDescAldenoType()
		{
		}
		public string AldenoType { get; protected set; }
		private static System.Collections.Generic.IDictionary<string, T> LookupByAldenoType
		{
			get {
				lock (_lockGuard)
				{
					return _lookupByAldenoType ?? (_lookupByAldenoType = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup<string, T>(t => t.AldenoType));
				}
			}
		}
		public static T ParseAldenoType(string aldenoType)
		{
			T item;
			if (LookupByAldenoType.TryGetValue(aldenoType, out item))
			{
				return item;
			}
			// A code that is not in the dictionary throws instead of returning a fallback entry
			// such as Null.
			throw new System.ArgumentOutOfRangeException("aldenoType", aldenoType, string.Empty);
		}
	}
}
