using System;
using System.Collections.Generic;
using System.Reflection;

namespace FenteDor.Core
{
	/// <summary>
	/// Builds lookup tables from the public static fields of a type that hold instances of that type.
	/// </summary>
	public static class StaticFieldLookupGenerator
	{
		/// <summary>
		/// Creates a lookup of the static field values of <typeparamref name="TValue"/>, keyed by the converter's result.
		/// </summary>
		/// <typeparam name="TKey">The key type.</typeparam>
		/// <typeparam name="TValue">The type whose static fields are collected.</typeparam>
		/// <param name="converter">Produces the key for each value.</param>
		/// <param name="keyEqualityComparer">The key comparer. May be null.</param>
		/// <returns>The lookup.</returns>
		public static IDictionary<TKey, TValue> CreateLookup<TKey, TValue>(Converter<TValue, TKey> converter, IEqualityComparer<TKey> keyEqualityComparer)
		{
			Dictionary<TKey, TValue> lookup;

			if (keyEqualityComparer != null)
			{
				lookup = new Dictionary<TKey, TValue>(keyEqualityComparer);
			}
			else
			{
				lookup = new Dictionary<TKey, TValue>();
			}

			Type valueType = typeof(TValue);
			// Returns public fields only, both static and instance. Instance fields are filtered
			// out below.
			FieldInfo[] fields = valueType.GetFields();

			if (fields.Length == 0)
			{
				return lookup;
			}

			foreach (FieldInfo field in fields)
			{
				if (field.IsStatic)
				{
					// Accepts fields declared as the type itself or as a subclass of it. Fields
					// declared as a base or interface type are skipped.
					if (field.FieldType == valueType || field.FieldType.IsSubclassOf(valueType))
					{
						TValue value = (TValue)field.GetValue(null);

						// Null fields are skipped, so the converter never receives null.
						if (value != null)
						{
							TKey key = converter(value);
							// The indexer overwrites, so if two fields produce the same key, the
							// later field in GetFields order wins instead of an exception being
							// thrown.
							lookup[key] = value;
						}
					}
				}
			}

			return lookup;
		}

		/// <summary>
		/// Creates a lookup of the static field values of <typeparamref name="TValue"/> using the default key comparer.
		/// </summary>
		/// <typeparam name="TKey">The key type.</typeparam>
		/// <typeparam name="TValue">The type whose static fields are collected.</typeparam>
		/// <param name="converter">Produces the key for each value.</param>
		/// <returns>The lookup.</returns>
		public static IDictionary<TKey, TValue> CreateLookup<TKey, TValue>(Converter<TValue, TKey> converter)
		{
			return CreateLookup<TKey, TValue>(converter, null);
		}
	}
}
