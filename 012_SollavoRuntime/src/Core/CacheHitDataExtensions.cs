using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Sollavo.Core
{
    /// <summary>
    /// Counts the hits of a dictionary used as a cache: lookups made through
    /// GetOrAddCountingHits are counted, per dictionary, until ClearCacheHitData.
    /// </summary>
    public static class CacheHitDataExtensions
    {
        private static readonly ConditionalWeakTable<object, CacheHitData> Counts = new ConditionalWeakTable<object, CacheHitData>();

        public static TValue GetOrAddCountingHits<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> valueSource)
        {
            var data = Counts.GetOrCreateValue(dictionary);
            data.LookupCount++;
            if (dictionary.ContainsKey(key))
                data.HitCount++;
            return dictionary.GetOrAdd(key, valueSource);
        }

        public static CacheHitData GetCacheHitData<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            return Counts.GetOrCreateValue(dictionary);
        }

        public static void ClearCacheHitData<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            Counts.Remove(dictionary);
        }
    }
}
