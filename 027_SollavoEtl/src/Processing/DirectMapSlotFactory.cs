/*
 * Default slot factory for destinations without repeatable segments. It rebuilds the destination
 * slot segment by segment, with copy 1 everywhere except where a repeatable destination segment
 * can take a copy from the source. Must-exist on the source slot is carried onto every new
 * segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    public class DirectMapSlotFactory : CustomSlotFactoryBase
    {
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> tuple, int sequence, ISlotFactory parentFactory = null)
        {
            DataSlot fromSlot = tuple.Item2.Slot;

            var newSegments = new List<DataSlotSegment>();

            // Only source segments that repeat or have copy above 1 are kept, deepest first. For
            // example, source A copy 2, B copy 3 gives a queue of B, A, so the first repeatable
            // destination segment gets 3 and the next gets 2.
            var fromSegments = new Queue<DataSlotSegment>(fromSlot.Segments.Where(s => s.SupportsMultipleCopies() || s.Copy > 1)
                .Reverse());

            DataSlotSegment[] dest = destSlot.Segments.ToArray();

            bool newSlotMustExist = fromSlot.HasMustExistSegment();

            for (int i = 0; i < dest.Length; i++)
            {
                DataSlotSegment di = dest[i];

                // default to copy 1
                int copy = 1;

                // A repeatable destination segment with no source segments left falls back to copy
                // 1.
                if (di.SupportsMultipleCopies() && fromSegments.Count > 0)
                {
                    DataSlotSegment res = fromSegments.Dequeue();
                    copy = res.Copy;
                }

                var newSeg = new DataSlotSegment(di.Id, copy, di.HasMetadata ? di.Metadata : null);

                if (newSlotMustExist)
                {
                    newSeg.SetMustExist(true);
                }

                newSegments.Add(newSeg);
            }

            return new DataSlot(newSegments);
        }
    }
}
