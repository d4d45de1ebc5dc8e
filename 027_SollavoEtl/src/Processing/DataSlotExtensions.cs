/*
 * Reads boolean metadata flags on slot segments and uses them to answer whether a segment or slot
 * allows several copies, must exist, or carries an element group. It also finds the "cardinality
 * junctions", meaning the positions where multiple copies are allowed. Missing metadata, or a
 * missing key, is read as false.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Etl.Taxes;

namespace Sollavo.Etl.Processing
{
    public static class DataSlotExtensions
    {
        /// <summary>
        /// Falls back to defaultValue both when the segment has no metadata at all and when the key
        /// is absent, so callers never see a missing-key failure.
        /// </summary>
        private static bool GetBoolMetadataValue(DataSlotSegment segment, MetadataKey key, bool defaultValue = false)
        {
            if (!segment.HasMetadata)
            {
                return defaultValue;
            }

            // check to see if the attribute exists
            if (!segment.Metadata.HasValue(key))
            {
                return defaultValue;
            }

            return segment.Metadata.GetValue(key).AsBool;
        }

        public static bool HasElementGroup(this DataSlot slot)
        {
            return slot.Segments.Any(seg => seg.HasElementGroup);
        }

        /// <summary>
        /// A segment counts as repeatable if either the general allows-multiple flag or the taxes
        /// spawnable-statement flag is set.
        /// </summary>
        public static bool SupportsMultipleCopies(this DataSlotSegment segment)
        {
            return GetBoolMetadataValue(segment, StandardMetadata.DataSlotSegmentAllowsMultiple)
                   || GetBoolMetadataValue(segment,
                       TaxesStandardMetadata.DataSlotSegmentIsLorviLinSpawnableStatement);
        }

        /// <summary>
        /// Only the last segment decides. Repeatable ancestors do not make the slot itself
        /// repeatable.
        /// </summary>
        public static bool SupportsMultipleCopies(this DataSlot slot)
        {
            return slot.LastSegment.SupportsMultipleCopies();
        }

        public static bool MustExist(this DataSlotSegment segment)
        {
            return GetBoolMetadataValue(segment, StandardMetadata.DataSlotSegmentMustExist);
        }

        /// <summary>
        /// Writes straight to the segment's Metadata, unlike the readers above, which check
        /// HasMetadata first.
        /// </summary>
        public static void SetMustExist(this DataSlotSegment segment, bool value)
        {
            segment.Metadata.SetValue(StandardMetadata.DataSlotSegmentMustExist, value);
        }

        public static bool HasMustExistSegment(this DataSlot slot)
        {
            return slot.Segments.Any(s => s.MustExist());
        }

        public static IEnumerable<DataSlotSegment> GetCardinalityJunctionSegments(this DataSlot slot)
        {
            return slot.Segments.Where(s => s.SupportsMultipleCopies());
        }

        /// <summary>
        /// Unlike GetCardinalityJunctionSegments, this yields the SegmentSlots entries whose last
        /// segment is repeatable, not the segments themselves.
        /// </summary>
        public static IEnumerable<DataSlot> GetCardinalityJunctionSlots(this DataSlot slot)
        {
            return slot.SegmentSlots.Where(s => s.LastSegment.SupportsMultipleCopies());
        }

        /// <summary>
        /// Yields zero-based positions in SegmentSlots. For example, if only the second and fourth
        /// entries end in a repeatable segment, the result is 1, 3.
        /// </summary>
        public static IEnumerable<int> GetCardinalityJunctionSegmentIndexes(this DataSlot slot)
        {
            return slot.SegmentSlots
                .Select((s, i) => new {Index = i, Slot = s})
                .Where(t => t.Slot.SupportsMultipleCopies())
                .Select(t => t.Index);
        }
    }
}
