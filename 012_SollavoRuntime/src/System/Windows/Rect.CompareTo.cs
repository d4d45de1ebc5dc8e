using Sollavo.Core.Layout;
using System;
using System.Windows;

namespace System.Windows
{
    public static class RectExtensions
    {
        /// <summary>
        /// Standard comparer for values
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns><en>-1</en> if left is less than right<br />
        ///          <en>1</en> if left is greater than right<br />
        ///          <en>0</en> if left is equal to right</returns>
        public static int CompareTo(this Rect left, Rect right)
        {
            // Rectangles are ordered by top-left corner, and the bottom-right corner breaks ties,
            // so equal top-left corners with different sizes still compare unequal.
            int comparison = left.TopLeft.CompareTo(right.TopLeft);

            if (comparison != 0)
            {
                return comparison;
            }

            return left.BottomRight.CompareTo(right.BottomRight);
        }
    }
}
