/*
 * Extension helpers on ISheet: reach cells by position or uniform id, copy a range into a matrix,
 * and pass cell names as params to value observation.
 */
using System;
using System.Linq;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Utility;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System.Collections.Generic;

    public static class ISheetExtensions
    {
        public static IMatrix<ICell> SubRange(this ISheet sheet, MatrixRange range)
        {
            // Looks up each cell of the range and sorts the entries by position before wrapping
            // them as a matrix over that range.
            var dict = new SortedDictionary<MatrixPos, ICell>(
                range.Cells.ToDictionary(pos => pos, pos => sheet.Cell(pos.Row, pos.Column)));
            return dict.AsMatrix(range);
        }

        public static IObservable<ICell> ObserveCellValue(this ISheet sheet, params string[] cellNames)
        {
            return sheet.ObserveCellValue((IEnumerable<string>)cellNames);
        }

        public static ICell Cell(this ISheet sheet, MatrixPos pos)
        {
            return sheet.Cell(pos.Row, pos.Column);
        }

        public static ICell Cell(this ISheet sheet, IUniformId id)
        {
            // Yields null when the id resolves to something that is not a cell.
            return sheet.ResolveId(id) as ICell;
        }
    }
}
