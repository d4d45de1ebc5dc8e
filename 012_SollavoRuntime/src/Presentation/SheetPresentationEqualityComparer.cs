/*
 * Decides whether two sheet presentations match. It compares scalar fields first, then merged
 * ranges, matrix cells, positioned cells, graphics, and row and column format spans, and returns
 * false at the first difference. Positioned cells and graphics are sorted with their own CompareTo
 * before the pairwise comparison, so their order within each sheet does not affect the result. The
 * hash uses only name, height, width and index, and Default holds a shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation.Delta;
using TextFormat = Sollavo.Runtime.Presentation.TextFormat;

namespace Sollavo.Runtime.Presentation
{
    public class SheetPresentationEqualityComparer : IEqualityComparer<ISheetPresentation>
    {
        public bool Equals(ISheetPresentation left, ISheetPresentation right)
        {
            // The cheap scalar checks run first, so many mismatches return before any collection
            // work starts.
            if (left.Name != right.Name)
                return false;

            if (left.Height != right.Height)
                return false;

            if (left.Width != right.Width)
                return false;

            if (left.Index != right.Index)
                return false;

            if (!left.MergedRanges.SequenceEqual(right.MergedRanges, (l, r) => l.CompareTo(r) == 0))
                return false;

            if (!(left.SpreadsheetCells.IsEqualTo(right.SpreadsheetCells, (l, r) => l.CompareTo(r) == 0)))
                return false;

            // ToList forces the deferred OrderBy to sort while ComparisonDebug is disabled.
            // Without it, the sorting would run later inside SequenceEqual, after ComparisonDebug
            // has been enabled again.
            var cc = new DelegateComparer<IPositionedCellPresentation>((l, r) => l.CompareTo(r));
            ComparisonDebug.Enabled = false;
            var leftCells = left.PositionedCells.OrderBy(k => k, cc).ToList();
            var rightCells = right.PositionedCells.OrderBy(k => k, cc).ToList();
            ComparisonDebug.Enabled = true;
            // Both lists are now in CompareTo order, so matching cells line up element by element.
            if (!leftCells.SequenceEqual(rightCells, (l, r) => l.CompareTo(r) == 0))
                return false;

            // Graphics follow the same pattern: they are sorted with debugging disabled, then
            // compared pairwise with it enabled.
            var cc2 = new DelegateComparer<IGraphic>((l, r) => l.CompareTo(r));
            ComparisonDebug.Enabled = false;
            var l2 = left.Graphics.OrderBy(k => k, cc2).ToList();
            var r2 = right.Graphics.OrderBy(k => k, cc2).ToList();
            ComparisonDebug.Enabled = true;
            if (!l2.SequenceEqual(r2, (l, r) => l.CompareTo(r) == 0))
                return false;

            // Row and column formats are compared as whole span sets by the FormatSpansComparer
            // Default instances.
            var rowFormatsComparer = FormatSpansComparer<RowFormat>.Default;
            if (rowFormatsComparer.Compare(left.RowFormats, right.RowFormats) != 0)
                return false;

            var colFormatsComparer = FormatSpansComparer<ColFormat>.Default;
            if (colFormatsComparer.Compare(left.ColFormats, right.ColFormats) != 0)
                return false;

            return true;
        }

        public int GetHashCode(ISheetPresentation obj)
        {
            // Uses only the simple fields compared above, so two sheets this comparer calls
            // equal always hash the same.
            unchecked
            {
                // A null Name hashes as 0. Because the block is unchecked, multiplying by 397 can
                // overflow and wrap instead of throwing. For example, a hash of 5 and a field
                // hashing to 2 give 5*397 ^ 2 = 1985 ^ 2 = 1987.
                int hash = obj.Name?.GetHashCode() ?? 0;
                hash = (hash * 397) ^ obj.Height.GetHashCode();
                hash = (hash * 397) ^ obj.Width.GetHashCode();
                hash = (hash * 397) ^ obj.Index.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// The comparer keeps no state, so one instance can be shared by all callers.
        /// </summary>
        public static readonly SheetPresentationEqualityComparer Default = new SheetPresentationEqualityComparer();
    }
}
