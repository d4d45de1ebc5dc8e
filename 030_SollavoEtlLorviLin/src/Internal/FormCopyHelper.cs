/*
 * Fills one gap per form copy: for each distinct third slot segment whose Copy is above one, it
 * adds a null-valued element whose slot has that segment's Copy lowered by one, unless an element
 * already uses it. Candidates are queued in one pass and added afterwards.
 */
namespace Sollavo.Etl.LorviLin.Internal
{
    using System.Collections.Generic;
    using System.Linq;

    public static class FormCopyHelper
    {
        public static void Process(IDataElementSet data)
        {
            var keySlot = new Dictionary<DataSlotSegment, object>();
            var copiesSlot = new Dictionary<DataSlotSegment, IDataElement>();

            foreach (var el in data.Elements)
            {
                // Only the third segment is examined, so shorter slots are skipped.
                if (el.Slot.SegmentCount < 3) continue;
                
                var segment = el.Slot.Segments.Skip(2).Take(1).FirstOrDefault();
                if (segment == null || keySlot.ContainsKey(segment)) continue;

                keySlot.Add(segment, null);
                if (segment.Copy <= 1) continue;
           
                var copy = segment.Copy - 1;
                var copySegment = new DataSlotSegment(segment.Id, copy);
                // This catches only segments seen so far; ones met later are caught in the second
                // loop.
                if (keySlot.ContainsKey(copySegment) || copiesSlot.ContainsKey(copySegment)) continue;
                
                var slotSegments = el.Slot.Segments.ToList();
                slotSegments[2] = copySegment;
                var copySlot = new DataSlot(slotSegments);

                copiesSlot.Add(copySegment, new DataElement(copySlot, null));
            }
            foreach (var copyElement in copiesSlot)
            {
                // Example: Copy 3 queues Copy 2, dropped here if any element has Copy 2; only one
                // step back is filled.
                if (keySlot.ContainsKey(copyElement.Key)) continue;
                
                data.Add(copyElement.Value);
            }
        }
    }
}
