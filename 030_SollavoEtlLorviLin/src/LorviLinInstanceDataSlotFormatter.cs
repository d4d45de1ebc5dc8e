using System.Linq;

namespace Sollavo.Etl.LorviLin
{
    /// <summary>
    /// Formats instance <see cref="DataSlot"/> objects.
    /// </summary>
    public class LorviLinInstanceDataSlotFormatter : IDataSlotFormatter, IDataSlotSegmentFormatter
    {
        /// <summary>
        /// Gets the LorviLin <see cref="IDataSlotSegmentFormatter" />.
        /// </summary>
        public IDataSlotSegmentFormatter SegmentFormatter
        {
            get { return this; }
        }

        /// <summary>
        /// Formats the specified slot.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <returns>The formatted element.</returns>
        string IDataSlotFormatter.Format(DataSlot slot)
        {
            // The first two segments are written as bare ids without a copy suffix.
            var pref = slot.Segments.Take(2).Select(s=>s.Id);
            // Segments from the third on carry their copy, e.g. ids A, B, C with copy 2 on C give
            // "A:B:C[2]"; element group and must-exist are not written.
            var rest = slot.Segments.Skip(2).Select(s=>SegmentFormatter.Format(s));
            var parts = pref.Concat(rest).ToArray();
            return string.Join(":", parts);
        }

        /// <summary>
        /// Formats the specified segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <returns>The formatted element.</returns>
        string IDataSlotSegmentFormatter.Format(DataSlotSegment segment)
        {
            // Writes only id and copy, so the extended "copy;group;mustExist" form read by the
            // parser is not reproduced.
            return string.Format("{0}[{1}]", segment.Id, segment.Copy);
        }
    }
}
