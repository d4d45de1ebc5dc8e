/*
 * Gives each IRS3800 general business credit group node its own copy. The one-cardinality base
 * builds the slot; slots under that group then have the copy on the fifth destination segment
 * rewritten. The new copy comes from a counter, memoized by source parent form, pivot segment id
 * and element group, so elements that share all three land in the same group node.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    // The GenBusCrOrEligSmllBusCrGrp node (grouping segment 5) gets its own copy per source form and element group
    public class Custom3800SlotFactory : OneCardinalitySlotFactory
    {
        /// <summary>
        /// Shared by all keys and never reset, so the first new key gets 1 and the next gets 2,
        /// whatever the form.
        /// </summary>
        private int _pivotCopy;

        readonly Dictionary<Tuple<DataSlot, string, int>, int> _lookup = new Dictionary<Tuple<DataSlot, string, int>, int>();

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> tuple, int sequence, ISlotFactory parentFactory = null)
        {
            DataSlot slot = base.CreateSlot(destSlot, tuple, sequence, parentFactory);

            if (slot.Id.StartsWith("Return/ReturnData/IRS3800/GenBusCrOrEligSmllBusCrGrp"))
            {
                DataSlot elementSlot = tuple.Item2.Slot;
                DataSlot parent = elementSlot.Parent;

                DataSlotSegment[] segments = destSlot.Segments.ToArray();
                // The fifth destination segment is the pivot whose copy is rewritten; a
                // destination with fewer segments throws here.
                DataSlotSegment pivotSegment = segments[4];
                int group = elementSlot.LastSegment.ElementGroup;
                int copy = GetCopy(parent, pivotSegment, group);
                slot = ReplaceCopyOnSegment(slot, pivotSegment.Id, copy);
            }

            return slot;
        }

        private int GetCopy(DataSlot parentForm, DataSlotSegment pivotSegment, int group)
        {
            var key = Tuple.Create(parentForm, pivotSegment.Id, group);
            int copy;
            if (_lookup.TryGetValue(key, out copy))
            {
                return copy;
            }

            copy = _pivotCopy = _pivotCopy + 1;
            _lookup[key] = copy;

            return copy;
        }

        protected override int GetCopyWithElementGroup(int sequence, DataSlot slot)
        {
            // Offsets the element group by the sequence: sequence 2 with element group 3 gives
            // copy 4.
            return (sequence - 1) + slot.LastSegment.ElementGroup;
        }
    }
}
