/*
 * Set slice over plain integers, built by Slice.ParseSimple for text such as "[1,-2]"; only
 * Indices works and the other members throw.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    public class SimpleSetSlice<TValue> : ISlice<TValue>
        where TValue : class
    {
        private readonly IEnumerable<int> _indices;
        public SimpleSetSlice(IEnumerable<int> indices)
        {
            _indices = indices;
        }

        public SliceType SliceType(int targetLength)=>Functions.SliceType.Set;

        public int Index(int targetLength, ref bool gotError)
        {
            throw new InvalidOperationException();
        }

        public int Range(int targetLength, out int count, ref bool gotError)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Follows SetSlice's rules without name lookup. With length 4, [1,-2] gives 1 and 3, while
        /// 0 or 5 raises gotError and stops any further additions. _indices is enumerated again on
        /// each call.
        /// </summary>
        public IEnumerable<int> Indices(int targetLength, Func<string, int> resolveName, ref bool gotError)
        {
            IList<int> slice = new List<int>();
            foreach (int value in _indices)
            {
                var idx = value < 0 ? targetLength + value + 1 : value;
                gotError |= idx < 1 || idx > targetLength;
                if (!gotError)
                {
                    slice.Add(idx);
                }
            }
            return slice;
        }

        public TValue Lambda
        {
            get
            {
                throw new InvalidOperationException();
            }
        }
    }
}
