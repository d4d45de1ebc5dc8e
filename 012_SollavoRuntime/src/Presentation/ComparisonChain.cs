using System;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A comparison over several fields in turn: the first field that differs gives Result, and
    /// the fields after it are not compared. While ComparisonDebug is enabled, the deciding
    /// field is traced with its label and both values.
    /// </summary>
    public struct ComparisonChain
    {
        static readonly ILog Log = LogFactory.Create<ComparisonChain>();

        ComparisonChain(int result)
        {
            Result = result;
        }

        public int Result { get; }

        public ComparisonChain ChainCompare<T>(T x, T y, string label) where T : IComparable<T>
        {
            return Result != 0 ? this : Start(x, y, label);
        }

        internal static ComparisonChain Start<T>(T x, T y, string label) where T : IComparable<T>
        {
            int result = ReferenceEquals(x, null)
                ? (ReferenceEquals(y, null) ? 0 : -1)
                : x.CompareTo(y);
            if (result != 0 && ComparisonDebug.Enabled)
            {
                Log.Trace("{0} differs: {1} against {2}", label, x, y);
            }
            return new ComparisonChain(result);
        }
    }
}
