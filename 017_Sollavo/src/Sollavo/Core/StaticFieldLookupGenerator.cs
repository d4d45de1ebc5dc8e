using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace Sollavo.Core {
  public static class StaticFieldLookupGenerator {
    /// <summary>
    /// Creates a lookup dictionary from the static fields of a type.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    /// <param name="hostType">The type holding the static fields.</param>
    /// <param name="keyExtractor">A function that extracts a key object from a TValue instance.</param>
    /// <param name="keyEqualityComparer">A <see cref="IEqualityComparer{TKey}"/>
    /// which indicates how dictionary keys are compared, if provided, or null.</param>
    /// <returns>A mapping from key object to actual instance.</returns>
    public static IDictionary<TKey, TValue> CreateLookup<TKey, TValue>(
        Type hostType, Func<TValue, TKey> keyExtractor,
        IEqualityComparer<TKey> keyEqualityComparer)
            where TValue : class {

      // A null comparer falls back to the default equality for TKey.
      var dict = keyEqualityComparer != null
          ? new ConcurrentDictionary<TKey, TValue>(keyEqualityComparer)
          : new ConcurrentDictionary<TKey, TValue>();

      var valueType = typeof(TValue);
      // GetFields() with no flags returns public fields only.
      var fields = hostType.GetFields();

      if(fields.Length == 0) {
        return dict;
      }

      foreach(var field in fields) {
        if(!field.IsStatic) {
          continue;
        }

        // Unlike the registry scan, fields typed as a subclass of TValue also match.
        // Interface-typed fields do not.
        var matches = field.FieldType == valueType || field.FieldType.IsSubclassOf(valueType);
        if(matches) {
          var metadataType = (TValue)field.GetValue(null);
          // TValue is constrained to a class, so IsValueType is false and null fields are skipped.
          if(valueType.IsValueType || null != metadataType) {
            // A null key makes the ConcurrentDictionary throw ArgumentNullException.
            var key = keyExtractor(metadataType);
            // The indexer overwrites, so on a duplicate key the field enumerated last wins.
            // GetFields has no fixed order.
            dict[key] = metadataType;
          }
        }
      }
      return dict;
    }

    public static IDictionary<TKey, TValue> CreateLookup<TKey, TValue>(
        Func<TValue, TKey> keyExtractor, IEqualityComparer<TKey> keyEqualityComparer)
            where TValue : class {

      // Uses TValue itself as the host, for types that expose their own instances as static
      // fields.
      return CreateLookup(typeof(TValue), keyExtractor, keyEqualityComparer);
    }

    public static IDictionary<TKey, TValue> CreateLookup<TKey, TValue>(
        Type hostType, Func<TValue, TKey> converter) where TValue : class {

      return CreateLookup(hostType, converter, null);
    }

    public static IDictionary<TKey, TValue> CreateLookup<TKey, TValue>(
        Func<TValue, TKey> converter) where TValue : class {

      return CreateLookup(converter, null);
    }
  }
}
