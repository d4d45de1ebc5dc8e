/*
 * Extension methods for WPF Point: a row-major comparison ordering by Y and then by X, and
 * conversions to PointInt that either truncate or round each coordinate.
 */
using System;
using Sollavo.Core.Layout;

namespace System.Windows
{
    public static class PointExtensions
    {
        /// <summary>
        /// Y decides first, so (5, 1) sorts before (0, 2) and gives -1.
        /// </summary>
        public static int CompareTo(this Point left, Point right)
        {
            if (left.Y == right.Y)
            {
                if (left.X == right.X)
                    return 0;
                return left.X < right.X ? -1 : 1;
            }
            return left.Y < right.Y ? -1 : 1;
        }

        public static PointInt ToPointInt(this Point point)
        {
            // The cast truncates toward zero: (2.7, -2.7) becomes (2, -2).
            return new PointInt((int)point.X, (int)point.Y);
        }

        public static PointInt ToPointInt(this Point point, MidpointRounding roundingMode)
        {
            // The mode picks the halfway case: 2.5 becomes 3 with AwayFromZero and 2 with ToEven.
            var x = Convert.ToInt32(Math.Round(point.X, 0, roundingMode));
            var y = Convert.ToInt32(Math.Round(point.Y, 0, roundingMode));
            return new PointInt(x, y);
        }
    }
}
