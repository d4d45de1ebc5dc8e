/*
 * Describes a 1-based slice from a start position to an end position with a stride, where a
 * negative position counts back from the end. Callers ask SliceType for the kind of selection,
 * then use Index, Range or Indices to turn the slice into concrete positions for a given target
 * length. Out-of-range results are reported through the shared gotError flag, which only ever gets
 * set and is never cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.Forms.Functions
{
    public class RangeSlice<TValue> : ISlice<TValue> where TValue : class
    {
        private readonly int _start;
        private readonly int _end;
        private readonly int _stride;

        public RangeSlice(int start, int end, int stride = 1)
        {
            _start = start;
            _end = end;
            _stride = stride;
        }

        public SliceType SliceType(int targetLength)
        {
            // A negative position counts from the end, with -1 as the last item. For example, with
            // length 5, -2 becomes 5 - 2 + 1 = 4.
            var start = _start < 0 ? targetLength + _start + 1 : _start;
            var end = _end < 0 ? targetLength + _end + 1 : _end;
            // Only an ascending slice with stride 1 is a contiguous range. An equal start and end,
            // a reversed slice, or any other stride is handled as a set.
            if (start < end && _stride == 1)
                return Functions.SliceType.SimpleRange;
            return Functions.SliceType.Set;
        }

        public int Index(int targetLength, ref bool gotError)
        {
            var start = _start < 0 ? targetLength + _start + 1 : _start;
            // The position must lie in 1..targetLength. gotError is OR-ed in, so an earlier error
            // is kept.
            gotError = gotError || start < 1 || start > targetLength;
            return start;
        }

        public int Range(int targetLength, out int count, ref bool gotError)
        {
            var start = _start < 0 ? targetLength + _start + 1 : _start;
            var end = _end < 0 ? targetLength + _end + 1 : _end;
            gotError = gotError || start < 1 || end > targetLength;
            // The count includes both ends. For example, start 2 and end 4 give count 3.
            count = end - start + 1;
            return start;
        }

        public IEnumerable<int> Indices(int targetLength, Func<string, int> resolveName, ref bool gotError)
        {
            var start = _start < 0 ? targetLength + _start + 1 : _start;
            var end = _end < 0 ? targetLength + _end + 1 : _end;
            // A stride below 1 would make the loops below never end or go the wrong way, so it is
            // an error and yields no indices.
            if (_stride < 1)
            {
                gotError = true;
                return Enumerable.Empty<int>();
            }

            var indices = new List<int>();
            if(start <= end)
            {
                gotError = gotError || start < 1 || end > targetLength;
                if (!gotError)
                {
                    for (var i = start; i <= end; i += _stride)
                        indices.Add(i);
                }
            }
            else
            {
                // A reversed slice walks downward. For example, start 5, end 1 and stride 2 on
                // length 5 yield 5, 3, 1.
                gotError = gotError || end < 1 || start > targetLength;
                if (!gotError)
                {
                    for (var i = start; i >= end; i -= _stride)
                        indices.Add(i);
                }
            }
            return indices;
        }

        /// <summary>
        /// A range slice carries no lambda, so reading this property throws.
        /// </summary>
        public TValue Lambda
        {
            get { throw new NotSupportedException(); }
        }
    }
}
