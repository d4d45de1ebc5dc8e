/*
 * Holds back values whose parent segment is PA20SDIR while slots are created, then in post
 * processing adds them to the builder with the PartMembShr segment's copy set to each value's
 * element group. Values are emitted by parent copy number in ascending order, so CreateSlot must
 * have run for every value before DoPostProcessing.
 */
namespace Sollavo.Etl.Processing.Custom
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PABusinessSchDirectorySlotFactory : CustomSlotFactoryBase
    {
        private const string PASchDirectorySlotId = "PA20SDIR";
        private readonly IList<Tuple<DataSlot, IDataElement, int>> items = new List<Tuple<DataSlot, IDataElement, int>>();
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            var itemSlot = parentFactory.CreateSlot(destSlot, data, sequence);
            if (data.Item2.Slot.Parent.LastSegment.Id.Equals(PASchDirectorySlotId))
            {
                items.Add(new Tuple<DataSlot, IDataElement, int>(itemSlot, data.Item2, sequence));
                // Returning null keeps the value out of the default mapping; post processing adds
                // it instead.
                return null;
            }
            // Values outside the directory are left to the default mapping context
            return itemSlot;
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            if (items.Count == 0) return;

            var numberOfCopies = 0;

            // Finds the highest parent copy number, e.g. copies 1 and 3 give 3; values with copy 0
            // or below are never emitted.
            foreach (var copy in items.Select(item => item.Item2.Slot.Parent.LastSegment.Copy).Where(copy => copy > numberOfCopies))
            {
                numberOfCopies = copy;
            }
            var copyList = new Dictionary<int, List<Tuple<DataSlot, IDataElement, int>>>();
            for (var j = 1; j <= numberOfCopies; j++)
            {
                var singleCopy = items.Where(i => i.Item2.Slot.Parent.LastSegment.Copy == j).ToList();
                // A copy number with no values gets an empty list and adds nothing.
                copyList.Add(j, singleCopy);
            }

            foreach(var kvp in copyList)
            {
                var eachCopyResult = kvp.Value;

                foreach(var element in eachCopyResult)
                {
                    var currentSlot = element.Item1;
                    var value = element.Item2;
                    var docOrder = element.Item3;
                    // Element group 2 becomes PartMembShr copy 2, so values sharing an element
                    // group share a member node, even across parent copies.
                    var newSlot = GetNewResultSlot(currentSlot, value.Slot.LastSegment.ElementGroup);
                    builder.Add(new DataElement(newSlot, value.Value, value, docOrder));
                }
            }

            // Clearing stops held values from being added again on a later pass.
            items.Clear();
        }

        private DataSlot GetNewResultSlot(DataSlot slot, int memberId)
        {
            return ReplaceCopyOnSegment(slot, "PartMembShr", memberId);
        }
    }
}
