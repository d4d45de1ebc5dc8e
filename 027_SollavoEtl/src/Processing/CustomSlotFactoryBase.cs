/*
 * Common base for slot factories. It gives derived factories an optional post-processing hook and
 * two helpers that rebuild a slot with one segment changed. The helpers build new segments and a
 * new DataSlot rather than editing the segments they were given.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Etl.Processing
{
    public abstract class CustomSlotFactoryBase : ISlotFactory
    {
        public abstract DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null);

        /// <summary>
        /// Empty by default. DataSlotMappingNodeBuilder calls this on every custom factory once all
        /// nodes have been added.
        /// </summary>
        public virtual void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
        }

        /// <summary>
        /// Copies the slot's segments in order and swaps each segment whose id matches segmentId
        /// for one with the new copy. The id and metadata stay as they were.
        /// </summary>
        protected DataSlot ReplaceCopyOnSegment(DataSlot originalSlot, string segmentId, int newCopy)
        {
            var list = new List<DataSlotSegment>();

            foreach (DataSlotSegment origSeg in originalSlot.Segments)
            {
                DataSlotSegment newSeg = origSeg;

                // This is an ordinal, case-sensitive match. Every segment with that id is
                // replaced, not just the first.
                if (origSeg.Id.Equals(segmentId))
                {
                    newSeg = new DataSlotSegment(origSeg.Id, newCopy, origSeg.HasMetadata ? origSeg.Metadata : null);
                }

                list.Add(newSeg);
            }

            return new DataSlot(list);
        }

        /// <summary>
        /// Same walk as ReplaceCopyOnSegment, but it renames matching segments and keeps their copy
        /// and metadata.
        /// </summary>
        protected DataSlot ReplaceNameOnSegment(DataSlot originalSlot, string segmentId, string newId)
        {
            var list = new List<DataSlotSegment>();

            foreach (DataSlotSegment origSeg in originalSlot.Segments)
            {
                DataSlotSegment newSeg = origSeg;

                if (origSeg.Id.Equals(segmentId))
                {
                    newSeg = new DataSlotSegment(newId, origSeg.Copy, origSeg.HasMetadata ? origSeg.Metadata : null);
                }

                list.Add(newSeg);
            }

            return new DataSlot(list);
        }
    }
}
