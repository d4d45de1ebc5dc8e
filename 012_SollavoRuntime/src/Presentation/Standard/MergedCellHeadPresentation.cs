/*
 * Presents the first cell of a merged range, placed at range.Cell1. It keeps the formats and
 * behaviour of an ordinary matrix cell but reports itself as merged and as the head, and returns
 * the whole range. Body cells read their formats through this object.
 */
using System.Diagnostics;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.Presentation.Standard
{
    [DebuggerDisplay("MergedCellHead: {CellPosition} of {MergedRange} ")]
    class MergedCellHeadPresentation : MatrixCellPresentation
    {
        readonly MatrixRange _mergedRange;

        internal MergedCellHeadPresentation(SheetPresentation sheet, MatrixRange range)
            : base(sheet, range.Cell1)
        { _mergedRange = range; }

        public override bool IsMerged
        { get { return true; } }

        public override bool IsMergedHead
        { get { return true; } }

        public override MatrixRange MergedRange
        { get { return _mergedRange; } } 
    }
}
