/*
 * Shape checks for anything with row and column counts, where 1D means a single row or a single
 * column.
 */
using System;

namespace Sollavo.Core.Matrix
{
	public static class HasRowsAndColumnsExtensions
	{
    public static Boolean Is1D(this IHasRowsAndColumns obj)
    {
      // A 1x1 shape counts as 1D, but 0x1 does not, because the other dimension must be at least
      // 1.
      return (obj.NumCols == 1 && obj.NumRows >= 1) ||
             (obj.NumRows == 1 && obj.NumCols >= 1);
    }
    
    public static Int32 GetMaxDimension(this IHasRowsAndColumns obj)
    {
      return Math.Max(obj.NumRows, obj.NumCols);
    }

		public static int Get1DSize(this IHasRowsAndColumns obj)
		{
			// A 1x5 row returns 5, while a 2x3 shape throws.
			if (obj.Is1D())
				return obj.GetMaxDimension();
			throw new InvalidOperationException("Get1DSize failed because object is not 1D ({0} x {1})".FormatWith(
				obj.NumRows, obj.NumCols));
		}

		public static Boolean IsSameSize(this IHasRowsAndColumns obj, IHasRowsAndColumns other)
    {
      return obj.NumRows == other.NumRows && obj.NumCols == other.NumCols;
    }
	}
}
