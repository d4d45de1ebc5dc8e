/*
 * Identifies one step of a data slot path by an id and a copy number, carrying an element group
 * pair and lazily created metadata alongside. Equality, hashing and ordering look only at Id and
 * Copy, so segments that differ just in element group or metadata count as equal. Text comes from
 * a formatter, by default the segment formatter of DataSlot.DefaultFormatter, and parsing is
 * handed to the given parser.
 */
using System;
using Sollavo.Core.Metadata;

namespace Sollavo.Etl
{
    /// <summary>
    /// One step of a <see cref="DataSlot"/>: an id, its copy (1 for the first) and the element group
    /// it belongs to; copy 0 marks a segment that names no particular copy.
    /// </summary>
    public class DataSlotSegment : IEquatable<DataSlotSegment>, IComparable<DataSlotSegment>, IHasMetadata
    {
        private IMetadata _metadata;

        public static readonly DataSlotSegment Empty = new DataSlotSegment(string.Empty, 0);

        /// <summary>
        /// Defaults to copy 1, the first copy.
        /// </summary>
        public DataSlotSegment(string id) : this(id, 1) { }

        public DataSlotSegment(string id, int copy) : this(id, copy, null) { }

        public DataSlotSegment(string id, int copy, IMetadata metadata)
        {
            Id = id;
            Copy = copy;
            _metadata = metadata;
        }

        public string Id { get; private set; }

        public int Copy { get; private set; }

        /// <summary>
        /// The row group a source entry belongs to (0 for none); OriginalElementGroup keeps the
        /// group before a remapping moves the segment to another.
        /// </summary>
        public int ElementGroup { get; set; }

        public int OriginalElementGroup { get; set; }

        public bool HasElementGroup { get { return ElementGroup > 0; } }

        /// <summary>
        /// Reads the field rather than the Metadata property, so asking never creates an empty
        /// metadata list.
        /// </summary>
        public bool HasMetadata { get { return _metadata != null && _metadata.Any(); } }

        /// <summary>
        /// Created on first read and kept, so metadata added through this property stays with the
        /// segment.
        /// </summary>
        public IMetadata Metadata { get { return _metadata ?? (_metadata = new ListMetadata()); } }

        public static DataSlotSegment Create(string id, int copy)
        {
            return new DataSlotSegment(id, copy);
        }

        public static DataSlotSegment Parse(string value, IDataSlotSegmentParser parser)
        {
            return parser.Parse(value);
        }

        public DataSlotSegment ToNonInstanceSegment()
        {
            // Keeps id, metadata and both element groups but sets copy to 0. When the original has
            // metadata, both segments share that same object.
            return new DataSlotSegment(Id, 0, _metadata) { ElementGroup = ElementGroup, OriginalElementGroup = OriginalElementGroup };
        }

        public string ToString(IDataSlotSegmentFormatter formatter)
        {
            return formatter.Format(this);
        }

        public override string ToString()
        {
            return ToString(DataSlot.DefaultFormatter.SegmentFormatter);
        }

        public bool Equals(DataSlotSegment other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Id, other.Id) && Copy == other.Copy;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DataSlotSegment);
        }

        public override int GetHashCode()
        {
            // Combines only Id and Copy, matching Equals; a null Id hashes like an empty string.
            return ((Id ?? string.Empty).GetHashCode() * 397) ^ Copy;
        }

        public int CompareTo(DataSlotSegment other)
        {
            var c = string.CompareOrdinal(Id, other.Id);
            // Ordinal order of Id decides first, then copy: ("A", 2) sorts before ("B", 1), and
            // ("A", 1) before ("A", 2).
            return c != 0 ? c : Copy.CompareTo(other.Copy);
        }

        public static bool operator ==(DataSlotSegment left, DataSlotSegment right)
        {
            // Resolves to the static object.Equals, which handles null on either side before it
            // calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(DataSlotSegment left, DataSlotSegment right)
        {
            return !Equals(left, right);
        }
    }
}
