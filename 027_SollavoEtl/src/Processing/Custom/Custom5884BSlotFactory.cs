/*
 * Holds back every element until post-processing, then re-emits them grouped by source page:
 * X5884B copy 1 first, then each X5884B-2 copy in turn. Each re-emitted slot gets its
 * NewHireRtntnCrForRtnWorkerGrp copy set to the source element group. CreateSlot only records the
 * parent factory's slot, the element and its sequence, and returns null. DoPostProcessing must run
 * before anything is emitted, and it empties the list afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// This child factory represents the Person cardinality (CardinalityPersonChildren). We are
    /// accumulating all data elements to later correctly organize the slots under the correct person node.
    /// </summary>
    public class Custom5884BSlotFactory : CustomSlotFactoryBase
    {
        private const string x5884BPg1 = "X5884B";
        private const string x5884BPg2 = "X5884B-2";

        private readonly IList<Tuple<DataSlot, IDataElement, int>> items = new List<Tuple<DataSlot, IDataElement, int>>();

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            DataSlot slot = parentFactory.CreateSlot(destSlot, data, sequence, null);
            items.Add(new Tuple<DataSlot, IDataElement, int>(slot, data.Item2, sequence));
            return null;
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            int numberOfCopies = 0;
            // The Where reads numberOfCopies as the loop updates it, so this keeps a running
            // maximum of the source form copies. Copies 1, 3, 2 yield 1 and then 3, and 2 is
            // skipped; with no items the value stays 0.
            foreach (int formCopy in items.Select(item => item.Item2.Slot.Parent.LastSegment.Copy).Where(copy => copy > numberOfCopies))
            {
                numberOfCopies = formCopy;
            }

            var groupOrder = new Dictionary<int, List<Tuple<DataSlot, IDataElement, int>>>();

            // first match the slots in x5884B page 1 does not necessarily contain the NewHireRtntnCrForRtnWorkerGrp
            var x5884BPg1Slots = items.Where(i => i.Item2.Slot.Parent.LastSegment.Copy == 1 && i.Item2.Slot.Parent.LastSegment.Id.Equals(x5884BPg1)).ToList();
            groupOrder.Add(0, x5884BPg1Slots);

            // Key 0 holds page 1 and keys 1 to numberOfCopies hold the page 2 copies. Elements
            // from other pages, or from an X5884B copy other than 1, match no list and are not
            // added.
            for (int i = 1; i <= numberOfCopies; i++)
            {
                var sublist = items.Where(j => j.Item2.Slot.Parent.LastSegment.Id.Equals(x5884BPg2) && j.Item2.Slot.Parent.LastSegment.Copy == i).ToList();
                groupOrder.Add(i, sublist);
            }

            foreach (var kvp in groupOrder)
            {
                var list = kvp.Value;
                foreach (var data in list)
                {
                    var slot = data.Item1;
                    var element = data.Item2;
                    var sequence = data.Item3;

                    // Element group 2 sends the element to NewHireRtntnCrForRtnWorkerGrp copy 2.
                    var newResultSlot = GetNewResultSlot(slot, element.Slot.LastSegment.ElementGroup); 

                    builder.Add(new DataElement(newResultSlot, element.Value, element, sequence));
                }
            }

            items.Clear();
        }

        private DataSlot GetNewResultSlot(DataSlot slot, int order)
        {
            return ReplaceCopyOnSegment(slot, @"NewHireRtntnCrForRtnWorkerGrp", order);
        }
    }
}
