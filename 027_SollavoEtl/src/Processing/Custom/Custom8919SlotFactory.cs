/*
 * Adds a per-firm copy for uncollected tax slots on top of the IRS8919 form-pair handling of the H
 * and W pages.
 */
using System;

namespace Sollavo.Etl.Processing.Custom
{
    public class Custom8919SlotFactory : CustomFormPairSlotFactory
    {
        private const string x8919FormH = "X8919-H";
        private const string x8919FormW = "X8919-W";
        public Custom8919SlotFactory() : base("IRS8919", x8919FormH, x8919FormW)
        {

        }

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            DataSlot slot = base.CreateSlot(destSlot, data, sequence, parentFactory);
            // Only slots under UncollectedSocSecMedTaxPerFirm are renumbered; all others keep the
            // base result.
            if (destSlot.Id.StartsWith("Return/ReturnData/IRS8919/UncollectedSocSecMedTaxPerFirm"))
            {
                 int group = data.Item2.Slot.LastSegment.ElementGroup;
                // Sequence 1 with element group 2 gives firm copy 2; sequence 3 with group 1 gives
                // copy 3.
                int copy = sequence - 1 + group;
                slot = ReplaceCopyOnSegment(slot, "UncollectedSocSecMedTaxPerFirm", copy);
            }
            return slot;
        }
    }
}
