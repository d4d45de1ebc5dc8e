/*
 * Splits pivoted Code and Amount values into two-column groups by moving them one copy down on the
 * segment just above the last one. Every other slot keeps the parent factory's result, and a null
 * parent factory throws.
 */
using System;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// Represents a pivoted junction; needs to group into groups of 2 for the two-column translation
    /// </summary>
    public class CustomScheduleK1ForeignTransactionsSlotFactory : CustomSlotFactoryBase
    {
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException("parentFactory", "The CustomScheduleK1ForeignTransactionsSlotFactory requires a parent slot factory to use by default");
            }

            DataSlot slot = parentFactory.CreateSlot(destSlot, data, sequence);
            DataSlotSegment lastSegment = slot.LastSegment;

            if (lastSegment.Id.Equals("Code") || lastSegment.Id.Equals("Amount"))
            {
                // SegmentCount - 2 picks the segment one level above Code or Amount; if its copy
                // is 1, it becomes 2.
                DataSlotSegment elg = slot.SegmentSlots.ToArray()[slot.SegmentCount - 2].LastSegment;
                slot = ReplaceCopyOnSegment(slot, elg.Id, elg.Copy + 1);
            }

            return slot;
        }
    }
}
