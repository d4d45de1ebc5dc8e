// Stand-in for the Wintellect.PowerCollections library (MultiDictionary, Set, Pair), which no
// package source serves: only the members the forms engine calls, on the BCL collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Wintellect.PowerCollections
{
    /// <summary>A dictionary of keys to collections of values; a missing key gives an empty collection.</summary>
    [Serializable]
    public class MultiDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, List<TValue>> _items;
        private readonly bool _allowDuplicateValues;

        public MultiDictionary(bool allowDuplicateValues) : this(allowDuplicateValues, EqualityComparer<TKey>.Default) { }

        public MultiDictionary(bool allowDuplicateValues, IEqualityComparer<TKey> keyComparer)
        {
            _allowDuplicateValues = allowDuplicateValues;
            _items = new Dictionary<TKey, List<TValue>>(keyComparer);
        }

        public void Add(TKey key, TValue value)
        {
            List<TValue> values;
            if (!_items.TryGetValue(key, out values))
            {
                _items[key] = values = new List<TValue>();
            }
            if (_allowDuplicateValues || !values.Contains(value))
            {
                values.Add(value);
            }
        }

        /// <summary>
        /// In PowerCollections the indexer gives a live view through which values can be added or
        /// removed. Here it gives a read-only wrapper, or a new empty array for a missing key, so
        /// an Add through it throws instead of reaching the dictionary.
        /// </summary>
        public ICollection<TValue> this[TKey key]
        {
            get
            {
                List<TValue> values;
                return _items.TryGetValue(key, out values) ? values.AsReadOnly() : new TValue[0];
            }
        }

        public bool ContainsKey(TKey key) { return _items.ContainsKey(key); }

        /// <summary>The number of keys.</summary>
        public int Count { get { return _items.Count; } }

        public ICollection<TValue> Values { get { return _items.Values.SelectMany(v => v).ToList(); } }

        public void Clear() { _items.Clear(); }
    }

    /// <summary>A set with a given equality comparer.</summary>
    [Serializable]
    public class Set<T> : IEnumerable<T>
    {
        private readonly HashSet<T> _items;

        public Set(IEqualityComparer<T> comparer) { _items = new HashSet<T>(comparer); }

        public Set(IEnumerable<T> collection, IEqualityComparer<T> comparer) { _items = new HashSet<T>(collection, comparer); }

        public int Count { get { return _items.Count; } }
        public bool Add(T item) { return _items.Add(item); }
        public void AddMany(IEnumerable<T> items) { _items.UnionWith(items); }
        public bool Remove(T item) { return _items.Remove(item); }
        public bool Contains(T item) { return _items.Contains(item); }
        public T[] ToArray() { return _items.ToArray(); }

        public Set<T> Intersection(Set<T> other)
        {
            return new Set<T>(_items.Where(other.Contains), _items.Comparer);
        }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    /// <summary>Two values.</summary>
    [Serializable]
    public struct Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
