using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Sollavo.Core
{
    /// <summary>
    /// Counts the hits of a dictionary used as a cache: lookups made through GetOrAdd are
    /// counted, per dictionary, until ClearCacheHitData.
    /// </summary>
    public static class CacheHitDataExtensions
    {
        private static readonly ConditionalWeakTable<object, CacheHitData> Counts = new ConditionalWeakTable<object, CacheHitData>();

        /// <summary>
        /// 017's GetOrAdd with a value source, for this part's Dictionary caches (a closer match
        /// than IDictionary's), counting the lookup and whether the key was there.
        /// </summary>
        internal static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> valueSource)
        {
            var data = Counts.GetOrCreateValue(dictionary);
            data.LookupCount++;
            if (dictionary.ContainsKey(key))
                data.HitCount++;
            return ((IDictionary<TKey, TValue>)dictionary).GetOrAdd(key, valueSource);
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
