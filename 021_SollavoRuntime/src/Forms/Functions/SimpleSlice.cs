/*
 * Slice for a single position that works through Index, Range and Indices, but throws for Lambda.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values.Proxy;


namespace Sollavo.Runtime.Forms.Functions
{
    public class SimpleSlice<TValue> : ISlice<TValue>
        where TValue : class
    {
        private readonly int _index;
        public SimpleSlice(int index)
        {
            _index = index;
        }

        public SliceType SliceType(int targetLength)=>Functions.SliceType.Simple;

        /// <summary>
        /// With length 3, -1 maps to 3. Outside 1..length, gotError is raised but the computed
        /// value is still returned, so callers must check the flag.
        /// </summary>
        public int Index(int targetLength, ref bool gotError)
        {
            int value = _index < 0 ? targetLength + _index + 1 : _index;
            gotError |= value < 1 || value > targetLength;
            return value;
        }

        public int Range(int targetLength, out int count, ref bool gotError)
        {
            count = 1;
            return Index(targetLength, ref gotError);
        }

        /// <summary>
        /// On error, returns no positions instead of the out-of-range value.
        /// </summary>
        public IEnumerable<int> Indices(int targetLength, Func<string, int> resolveName, ref bool gotError)
        {
            int value = Index(targetLength, ref gotError);
            return gotError ? Enumerable.Empty<int>() : new[] { value };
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
