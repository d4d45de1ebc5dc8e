using System;
using System.Linq;

namespace Sollavo.Etl
{
    /// <summary>
    /// Reads the text form <see cref="DataSlotFormatter"/> writes: segments separated by '/', each
    /// an id with an optional copy in brackets ("A/B/C[2]"); a segment without one is the default
    /// copy (1 unless given).
    /// </summary>
    public class XPathDataSlotParser : IDataSlotParser, IDataSlotSegmentParser
    {
        private readonly int _defaultCopy;

        public XPathDataSlotParser() : this(1)
        {
        }

        /// <param name="defaultCopy">The copy of a segment written without one.</param>
        public XPathDataSlotParser(int defaultCopy)
        {
            _defaultCopy = defaultCopy;
        }

        public DataSlot Parse(string value)
        {
            return new DataSlot(value.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(s => DataSlotSegment.Parse(s, SegmentParser)));
        }

        public IDataSlotSegmentParser SegmentParser { get { return this; } }

        DataSlotSegment IDataSlotSegmentParser.Parse(string value)
        {
            var open = value.IndexOf('[');
            if (open < 0) return new DataSlotSegment(value, _defaultCopy);
            return new DataSlotSegment(value.Substring(0, open), int.Parse(value.Substring(open + 1).TrimEnd(']')));
        }
    }
}
