using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    public static class ColumnNameExtensions
    {
        /// <summary>
        /// The index, from 0, of the first name equal to the given one by the comparison; -1 when
        /// there is none.
        /// </summary>
        public static int IndexOf(this IList<string> names, string name, StringComparison comparison)
        {
            return names.FindIndex(each => string.Equals(each, name, comparison));
        }
    }
}
