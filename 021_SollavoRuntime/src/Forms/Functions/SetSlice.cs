/*
 * Picks target positions from a list of runtime values. Each value is either a name, resolved
 * through the caller's function, or a number. Only the set form of the slice interface works; the
 * index, range and lambda members throw.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    public class SetSlice<TValue> : ISlice<TValue>
        where TValue : class
    {
        private readonly IEnumerable<TValue> _indices;
        public SetSlice(IEnumerable<TValue> indices)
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
        /// Positions are 1-based, and a negative number counts from the end: with length 5, -1
        /// gives 5 and -5 gives 1. Names get no such adjustment. gotError is only ever raised, and
        /// once it is true nothing more is added, including when it was already true on entry.
        /// </summary>
        public IEnumerable<int> Indices(int targetLength, Func<string, int> resolveName, ref bool gotError)
        {
            IList<int> slice = new List<int>();
            foreach (TValue value in _indices)
            {
                if (RuntimeValueProxy<TValue>.Proxy.IsString(value))
                {
                    var idx = resolveName(RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value));
                    gotError |= idx < 1 || idx > targetLength;
                    if (!gotError)
                    {
                        slice.Add(idx);
                    }
                }
                else
                {
                    var idx = RuntimeValueProxy<TValue>.Proxy.ConvertToInt32(value, ref gotError);
                    idx = idx < 0 ? targetLength + idx + 1 : idx;
                    gotError |= idx < 1 || idx > targetLength;
                    if (!gotError)
                    {
                        slice.Add(idx);
                    }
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
