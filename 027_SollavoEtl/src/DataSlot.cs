namespace Sollavo.Etl
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Sollavo.Core.Metadata;

    /// <summary>
    /// A hierarchy of string identifiers, Ids, used to uniquely represent an Address.
    /// </summary>
    /// <remarks>
    /// This is <b>not</b> an xpath (at all).
    /// 
    /// The implicit intent of a slot is to perform atomic transformations (e.g., map all known xyz to abc).
    /// However, we know that it is common to have operations depend on combinations of elements. A common
    /// example is iterative elements that require <em>both</em> a name and a value. Ignoring the bad xml design,
    /// this requires us to sometimes be aware of the data (much like we allow the serializers to be aware of this).
    /// </remarks>
    [DebuggerDisplay( "{Id} JunctionCount:{CardinalityJunctionCount}" )]
    public class DataSlot : IEquatable<DataSlot>, IComparable<DataSlot>, IHasMetadata
    {
        /// <summary>
        /// Created on first read of Metadata and left null until then.
        /// </summary>
        private IMetadata _metadata;
        private readonly IList<DataSlotSegment> _segments = new List<DataSlotSegment>();

        private DataSlot( IList<DataSlotSegment> segments )
        {
            _segments = segments;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSlot"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        public DataSlot( string id )
        {
            // A slot built from a single id has one segment with copy 1.
            _segments.Add( new DataSlotSegment( id, 1 ) );
            
        }

        public DataSlot( IEnumerable<DataSlotSegment> segments )
        {
            // The segments are copied into a new list, so later changes to the source do not
            // affect the slot.
            _segments = segments.ToList();
        }

        /// <summary>
        /// A single empty, non-instance segment, returned by Parent for slots with fewer than two
        /// segments.
        /// </summary>
        public static readonly DataSlot Empty = new DataSlot( string.Empty ).ToNonInstanceSlot();

        #region IDataSlot Members

        /// <summary>
        /// The id is the formatted slot text, so it depends on DefaultFormatter; for segments A and
        /// B it is "A/B".
        /// </summary>
        public string Id { get { return ToString(); } }

        /// <inheritdoc />
        public bool HasMetadata
        {
            get
            {
                return ( _metadata != null && _metadata.Any() ) || _segments.Any( s => s.HasMetadata );
            }
        }

        public int SegmentCount { get { return _segments.Count; } }

        public DataSlotSegment this[int index]
        {
            get
            {
                return _segments[index];
            }
        }

        public IEnumerable<DataSlotSegment> Segments { get { return _segments; } }

        /// <summary>
        /// Returns enumeration of all DataSlots representing this slot.
        /// </summary>
        /// <remarks>
        /// For example:
        /// 
        /// ElementSlot 
        ///   To         ( (To) )
        ///   Recipient  ( (To, Recipient) )
        ///   
        /// to
        ///   recipient
        ///     organizationname = 'IRS'
        /// </remarks>
        public IEnumerable<DataSlot> SegmentSlots
        {
            get
            {
                // Yields each prefix in turn, shortest first; segments A, B and C give A, then
                // A/B, then A/B/C.
                for ( var i = 1; i <= SegmentCount; ++i )
                {
                    yield return new DataSlot( _segments.Take( i ) );
                }
            }
        }

        public DataSlot Parent
        {
            get
            {
                // A slot with one segment has no parent of its own, so Empty is returned.
                if ( SegmentCount >= 2 )
                {
                    return new DataSlot( _segments.Take( SegmentCount - 1 ) );
                }
                return Empty;
            }
        }

        #endregion

        /// <summary>
        /// Throws when the slot has no segments.
        /// </summary>
        public DataSlotSegment LastSegment { get { return _segments[_segments.Count - 1]; } }

        public int CardinalityJunctionCount { get { return Processing.DataSlotExtensions.GetCardinalityJunctionSegments( this ).Count(); } }

        #region Implementation of IEquatable<Address>

        public bool Equals( DataSlot other )
        {
            if ( other == null ) return false;

            if ( ReferenceEquals( this, other ) ) return true;
            // Slots are equal only when their segment counts match and each pair of segments is
            // equal in order.
            if ( _segments.Count != other._segments.Count ) return false;
            for ( var i = 0; i < _segments.Count; i++ )
            {
                if ( _segments[i] != other._segments[i] ) return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static DataSlot Parse( string value )
        {
            return Parse( value, DataSlot.DefaultParser );
        }

        public static DataSlot Parse( string value, IDataSlotParser parser )
        {
            // Without a parser the whole string becomes one segment; nothing is split.
            return parser != null ? parser.Parse( value ) : new DataSlot( value );
        }

        public override bool Equals( object obj )
        {
            if ( obj == null ) return false;
            if ( ReferenceEquals( this, obj ) ) return true;
            // Only exact DataSlot instances compare equal; a subclass instance gives false.
            if ( obj.GetType() != typeof( DataSlot ) ) return false;
            return Equals( (DataSlot)obj );
        }

        #endregion

        #region Operators

        #endregion

        #region IComparable<Address> Members


        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning 
        /// Less than zero This instance precedes <paramref name="other"/> in the sort order. 
        /// Zero This instance occurs in the same position in the sort order as <paramref name="other"/>. 
        /// Greater than zero This instance follows <paramref name="other"/> in the sort order. 
        /// </returns>
        /// <remarks>
        /// This method is more expensive than <see cref="Equals(DataSlot)"/> and <see cref="GetHashCode"/>.
        /// </remarks>
        public int CompareTo( DataSlot other )
        {
            // The shorter slot is padded with empty segments, so a slot sorts by its first
            // differing segment and a prefix is compared against an empty one.
            var segmentPairs = this.Segments.ZipWithMissing( other.Segments, () => DataSlotSegment.Empty, () => DataSlotSegment.Empty );
            // Gives 0 when every pair compares equal.
            return segmentPairs.Select( pair => pair.Item1.CompareTo( pair.Item2 ) ).FirstOrDefault( cresult => cresult != 0 );
        }

        public static readonly IDataSlotParser DefaultParser = new XPathDataSlotParser();
        public static readonly IDataSlotFormatter DefaultFormatter = new DataSlotFormatter();

        #endregion

        #region Overrides

        public override string ToString()
        {
            return ToString( DefaultFormatter );
        }

        public string ToString( IDataSlotFormatter formatter )
        {
            return formatter.Format( this );
        }

        #endregion

        #region Overrides of Object

        public override int GetHashCode()
        {
            unchecked
            {
                unchecked
                {
                    // Each segment hash is multiplied by 397 and XOR-ed in, ignoring overflow; as
                    // XOR does not care about order, slots with the same segments in another order
                    // hash alike, which Equals still tells apart.
                    return _segments != null ? this.Segments.Aggregate( 0, ( accu, seg ) => accu ^ ( seg.GetHashCode() * 397 ) ) : 0;
                }
            }
        }

        #endregion

        #region Operator overloading

        public static bool operator ==( DataSlot left, DataSlot right )
        {
            // Calls the static object.Equals, so two null slots are equal and a null against a
            // slot is not.
            return Equals( left, right );
        }

        public static bool operator !=( DataSlot left, DataSlot right )
        {
            return !Equals( left, right );
        }

        #endregion

        public DataSlot ToNonInstanceSlot()
        {
            // Each segment is turned into its non-instance form, so the result takes no account of
            // particular iterations.
            return new DataSlot( _segments.Select( s => s.ToNonInstanceSegment() ).ToList() );
        }

        public IMetadata Metadata
        {
            get
            {
                if ( _metadata != null ) return _metadata;
                // Creates an empty metadata list on first access, so reading Metadata never
                // returns null.
                _metadata = new ListMetadata();
                return _metadata;
            }
        }
    }
}
