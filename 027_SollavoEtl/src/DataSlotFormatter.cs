using System.Linq;

namespace Sollavo.Etl
{
    /// <summary>
    /// A <see cref="IDataSlotFormatter"/> that converts a data slot into a human readable form. Used for diagnostics and reporting.
    /// </summary>
    /// <remarks>
    /// Caution must be asserted when using formatters that can be configured.
    /// 
    /// These formatters need to stable through out the span of all transformations, scripting, and serialization.
    /// Changing formatters during any of these phases could radically change the processing of the engine, since scripts use
    /// text rather than implied path structure.
    /// </remarks>
    public class DataSlotFormatter : IDataSlotFormatter, IDataSlotSegmentFormatter
    {
        /// <summary>
        /// The default delimiter is "/", so a slot with segments A, B and a second copy of C reads
        /// "A/B/C[2]".
        /// </summary>
        public DataSlotFormatter()
            : this( @"/" )
        {
        }

        public DataSlotFormatter( string delimiter )
        {
            _delimiter = delimiter;
        }

        public IDataSlotSegmentFormatter SegmentFormatter
        {
            get { return this; }
        }

        public virtual string Format( DataSlot slot )
        {
            var segs = from seg in slot.Segments
                       select seg.ToString( SegmentFormatter );

            // Segments that format to an empty string still take part in the join, which leaves
            // neighbouring delimiters next to each other.
            return segs.JoinWithDelimiter( string.Empty, _delimiter );
        }

        public virtual string Format( DataSlotSegment segment )
        {
            var id = segment.Id;
            // A segment with no id formats as empty, whatever its copy number.
            if ( string.IsNullOrEmpty( id ) ) return string.Empty;
            // Copy 1 and lower show no index, so "C" and "C[1]" name the same segment.
            if ( segment.Copy <= 1 ) return segment.Id;
            return segment.Id + @"[" + segment.Copy + @"]";
        }

        private readonly string _delimiter;
    }
}
