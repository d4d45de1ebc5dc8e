using Sollavo.Core.Layout;
using System;
using System.Windows;

namespace System.Windows
{
    public static class SizeExtentions
    {
        /// <summary>
        /// Converts a Size to a SizeInt
        /// </summary>
        /// <param name="size">Size to convert</param>
        /// <returns>SizeInt of matrix position values converted</returns>
        public static SizeInt ToSizeInt(this Size size)
        {
            // Convert.ToInt32 rounds to the nearest even on halves: 2.5 gives 2 and 3.5 gives 4.
            // An Empty size (negative infinity) throws OverflowException.
            return new SizeInt(Convert.ToInt32(size.Width), Convert.ToInt32(size.Height));
        }
    }
}
