/*
 * Builds data slots for the foreign-transactions part of Schedule K-1 returns by letting a parent
 * slot factory create each slot, then adjusting the result. When the new slot ends in a Code or
 * Amount segment, the segment just before it gets its copy number raised by one. Other slots pass
 * through unchanged. The class is exported through MEF with metadata listing its session targets
 * and factory paths.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Sollavo.Etl.Processing;
namespace Sollavo.Etl.AgencyEx
{
    [Export(typeof(ISlotFactory))]
    [ExportMetadata("SessionTargetId", "MEF.CC", IsMultiple = true)]
    [ExportMetadata("SessionTargetId", "MEF.CC.EXT", IsMultiple = true)]
    [ExportMetadata("SessionTargetId", "MEF.PP", IsMultiple = true)]
    [ExportMetadata("SessionTargetId", "MEF.PP.EXT", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "Return/ReturnData/IRS1120SScheduleK1/ForeignTransactions/", IsMultiple = true)]
    [ExportMetadata("FactoryNameId", "Return/ReturnData/IRS1065ScheduleK1/ForeignTransactions/", IsMultiple = true)]
    public class CustomScheduleK1ForeignTransactionsSlotFactory : CustomSlotFactoryBase
    {
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence,
            ISlotFactory parentFactory = null)
        {
            // The parent factory does all the slot building here, so there is no fallback without
            // it.
            if (parentFactory == null)
            {
                throw new ArgumentNullException("parentFactory",
                    "The CustomScheduleK1ForeignTransactionsSlotFactory requires a parent slot factory to use by default");
            }

            var newSlot = parentFactory.CreateSlot(destSlot, data, sequence);
            var lastSegment = newSlot.LastSegment;

            // Matching is exact and case-sensitive; any other final segment keeps the parent's
            // slot as is.
            if (lastSegment.Id.Equals("Code") || lastSegment.Id.Equals("Amount"))
            {
                // the second to last segment of the newly created slot holds the foreign transaction detail;
                // increment its copy number
                var slotForeignTransactionDetail = newSlot.SegmentSlots.ToArray()[newSlot.SegmentCount - 2].LastSegment;
                // The detail segment sits at index SegmentCount - 2, so with four segments it is
                // the third; a copy of 0 becomes 1 in the returned slot.
                newSlot = ReplaceCopyOnSegment(newSlot, slotForeignTransactionDetail.Id, slotForeignTransactionDetail.Copy + 1);
            }
            return newSlot;
        }
    }
}
