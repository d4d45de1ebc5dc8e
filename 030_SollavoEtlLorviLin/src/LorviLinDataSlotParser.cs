using Sollavo.Core.Values;
using System;
using System.Linq;

namespace Sollavo.Etl.LorviLin
{
    /// <summary>
    /// Parses <see cref="DataSlot"/> and <see cref="DataSlotSegment"/> strings for LorviLin
    /// data types.
    /// </summary>
    public class LorviLinDataSlotParser : IDataSlotParser, IDataSlotSegmentParser
    {
        private readonly int _defaultCopy;

        /// <summary>
        /// Initializes a new instance of the <see cref="LorviLinDataSlotParser"/> class.
        /// </summary>
        /// <param name="defaultCopy">The default copy number to use when it is omitted.</param>
        public LorviLinDataSlotParser(int defaultCopy)
        {
            _defaultCopy = defaultCopy;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LorviLinDataSlotParser"/> class.
        /// </summary>
        public LorviLinDataSlotParser()
            : this(1) {}

        /// <summary>
        /// Parses a <see cref="DataSlot"/> for LorviLin data types.
        /// </summary>
        /// <param name="value">The <see cref="DataSlot"/> to parse.</param>
        /// <returns>The parsed <see cref="DataSlot"/>.</returns>
        DataSlot IDataSlotParser.Parse(string value)
        {
            // Segments are separated by ':' and empty pieces are dropped, so "a::b" yields two
            // segments; each piece goes through this parser's own segment parser.
            return new DataSlot(value.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Select(s => DataSlotSegment.Parse(s, ((IDataSlotParser)this).SegmentParser)));
        }

        /// <summary>
        /// Gets the LorviLin <see cref="IDataSlotSegmentParser"/>.
        /// </summary>
        IDataSlotSegmentParser IDataSlotParser.SegmentParser
        {
            get { return this; }
        }

        /// <summary>
        /// Parses a <see cref="DataSlotSegment"/> for LorviLin data types.
        /// </summary>
        /// <param name="value">The <see cref="DataSlotSegment"/> to parse.</param>
        /// <returns>The parsed <see cref="DataSlotSegment"/>.</returns>
        DataSlotSegment IDataSlotSegmentParser.Parse(string value)
        {
            // Only the first '[' separates id from copy text; with RemoveEmptyEntries a value
            // starting with '[' makes the copy text the id.
            var split = value.Split(new[] { '[' }, StringSplitOptions.RemoveEmptyEntries); 
            // Reached only for an empty string or one made solely of '[' characters.
            if (split.Length < 1) throw new LorviLinEtlException("Unable to parse the id portion of a LorviLinDataSlotSegment for {0}".FormatWith(value));
            var id = split[0];
            var copy = _defaultCopy;
            if (split.Length > 1)
            {
                // Only trailing ']' characters are removed, so "X[2]" gives copy text "2".
                var scopy = split[1].TrimEnd(']');
                // Plain integer copy text takes the short path; anything else must be the
                // three-part "copy;group;mustExist" form.
                if (!int.TryParse(scopy, out copy))
                {
                    var parts = ParseCopyExtraData(scopy);
                    copy = parts.Item1;
                    var slot=new DataSlotSegment(id, copy);
                    // An element group of zero or less is treated as absent and left unset.
                    if(parts.Item2>0)
                        slot.ElementGroup = parts.Item2;
                    // The must-exist flag is recorded only when true, so false leaves the metadata
                    // untouched.
                    if (parts.Item3)
                        slot.Metadata.SetValue(StandardMetadata.DataSlotSegmentMustExist, parts.Item3);
                    return slot;
                }
            }
            return new DataSlotSegment(id, copy);
        }


        /// <summary>
        /// Expects exactly three ';'-separated integers, e.g. "2;5;1" gives copy 2, group 5,
        /// must-exist true; int.Parse throws FormatException on non-numeric parts.
        /// </summary>
        private static Tuple<int, int, bool> ParseCopyExtraData(string scopy)
        {
            var parts = scopy.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            // Empty pieces are removed first, so "2;;1" counts as two parts and is rejected.
            if (parts.Length != 3)
                throw new LorviLinEtlException(string.Format("Extra Copy information is not in the correct format: {0}",scopy));

            var copy = int.Parse(parts[0]);
            var egroup = int.Parse(parts[1]);
            // Any nonzero value, including negatives, means must-exist.
            var mustExist = int.Parse(parts[2]) != 0;
            return Tuple.Create(copy, egroup, mustExist);
        }
    }
}
