using System;

namespace Sollavo.Runtime.Presentation
{
    public static class ComparisonChainExtensions
    {
        /// <summary>
        /// Begins a comparison chain with its first field.
        /// </summary>
        public static ComparisonChain ChainCompare<T>(this T x, T y, string label) where T : IComparable<T>
        {
            return ComparisonChain.Start(x, y, label);
        }
    }
}
