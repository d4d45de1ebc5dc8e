using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Collections
{
    /// <summary>
    /// Builds an array that holds each distinct item once: Add gives the item's index, the index
    /// of the equal item already there when there is one.
    /// </summary>
    public class IndexedArrayBuilder<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly Dictionary<T, int> _indexes;
        private int _nullIndex = -1;

        public IndexedArrayBuilder()
            : this(EqualityComparer<T>.Default)
        {
        }

        public IndexedArrayBuilder(IEqualityComparer<T> comparer)
        {
            _indexes = new Dictionary<T, int>(comparer);
        }

        public IEnumerable<T> Items
        {
            get { return _items; }
        }

        public int Add(T item)
        {
            // A dictionary takes no null key, so a null item keeps its index aside.
            if (item == null)
            {
                if (_nullIndex < 0)
                {
                    _nullIndex = _items.Count;
                    _items.Add(item);
                }
                return _nullIndex;
            }
            int index;
            if (!_indexes.TryGetValue(item, out index))
            {
                index = _items.Count;
                _items.Add(item);
                _indexes.Add(item, index);
            }
            return index;
        }

        public void Clear()
        {
            _items.Clear();
            _indexes.Clear();
            _nullIndex = -1;
        }

        public T[] ToArray()
        {
            return _items.ToArray();
        }

        public TResult[] ToArray<TResult>(Func<T, TResult> convert)
        {
            return _items.ToList().Select(convert).ToArray();
        }
    }
}
