using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A set of matrix ranges, each with the list of data registered for it. A range enters the
    /// set with its first data and leaves it with its last; the callbacks hear both.
    /// </summary>
    public class MatrixRangeSetWithDataList<TData>
    {
        private readonly Dictionary<MatrixRange, List<TData>> _ranges = new Dictionary<MatrixRange, List<TData>>();
        private readonly bool _allowDuplicateData;
        private readonly Action<MatrixRange> _onRangeAdded;
        private readonly Action<MatrixRange> _onRangeRemoved;

        /// <param name="allowDuplicateData">Whether the same data may be registered twice for one range.</param>
        public MatrixRangeSetWithDataList(bool allowDuplicateData, Action<MatrixRange> onRangeAdded = null, Action<MatrixRange> onRangeRemoved = null)
        {
            _allowDuplicateData = allowDuplicateData;
            _onRangeAdded = onRangeAdded;
            _onRangeRemoved = onRangeRemoved;
        }

        public void Add(MatrixRange range, TData data)
        {
            List<TData> list;
            if (!_ranges.TryGetValue(range, out list))
            {
                list = new List<TData>();
                _ranges.Add(range, list);
                list.Add(data);
                _onRangeAdded?.Invoke(range);
                return;
            }
            if (_allowDuplicateData || !list.Contains(data))
                list.Add(data);
        }

        /// <summary>
        /// Drops the data from every range; the ranges left without data leave the set.
        /// </summary>
        public void Remove(TData data)
        {
            foreach (var pair in _ranges.ToList())
            {
                pair.Value.RemoveAll(item => EqualityComparer<TData>.Default.Equals(item, data));
                if (pair.Value.Count == 0)
                {
                    _ranges.Remove(pair.Key);
                    _onRangeRemoved?.Invoke(pair.Key);
                }
            }
        }

        public bool Contains(MatrixPos pos)
        {
            return _ranges.Keys.Any(range => range.Contains(pos));
        }

        /// <summary>
        /// The data of every range that holds the position, or null when none does.
        /// </summary>
        public IEnumerable<TData> Data(MatrixPos pos)
        {
            var data = _ranges.Where(pair => pair.Key.Contains(pos)).SelectMany(pair => pair.Value).ToList();
            return data.Count == 0 ? null : data;
        }
    }
}
