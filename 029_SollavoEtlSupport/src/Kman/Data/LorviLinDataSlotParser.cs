/*
 * Parses data slot text made of colon-separated segments, each an id with an optional bracketed
 * copy number, and acts as its own segment parser.
 */
using System;
using System.Linq;

namespace Sollavo.Etl.Support.Kman.Data
{
    internal class LorviLinDataSlotParser : IDataSlotParser, IDataSlotSegmentParser
    {
        private readonly int _defaultCopy;

        public LorviLinDataSlotParser(int defaultCopy)
        {
            _defaultCopy = defaultCopy;
        }

        public LorviLinDataSlotParser()
            : this(1)
        {
        }

        DataSlot IDataSlotParser.Parse(string value)
        {
            // Empty pieces from leading, trailing or doubled colons are dropped before each piece
            // is passed to DataSlotSegment.Parse with this object.
            return new DataSlot(value
                        .Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => DataSlotSegment.Parse(s, ((IDataSlotParser)this).SegmentParser)));
        }

        IDataSlotSegmentParser IDataSlotParser.SegmentParser
        {
            get
            {
                return this;
            }
        }

        DataSlotSegment IDataSlotSegmentParser.Parse(string value)
        {
            // For example "Line[3]" splits into "Line" and "3]", giving copy 3; plain "Line" gets
            // the default copy, 1 with the parameterless constructor.
            var tokens = value.Split(new[] { '[' }, StringSplitOptions.RemoveEmptyEntries);

            // Reached for an empty string or one made only of '[' characters.
            if (tokens.Length < 1)
            {
                throw new EtlException("Unable to parse the id portion of a LorviLinDataSlotSegment for {0}".FormatWith(value));
            }

            var id = tokens[0];
            var copy = _defaultCopy;
            if (tokens.Length > 1)
            {
                // A non-numeric copy makes Int32.Parse throw.
                copy = Int32.Parse(tokens[1].TrimEnd(']'));
            }
            return new DataSlotSegment(id, copy);
        }
    }
}
