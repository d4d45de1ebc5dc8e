using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    // This is a two cardinality custom junction. For each F1040W2 pages
    // create it's own junction under W2StateLocalGrp so it groups the W2
    // and state tax forms neatly
    public class Colorado1040W2StateTaxGrpSlotFactory : CustomSlotFactoryBase
    {
        private const string WithholdingFormsSegmentId = @"WithholdingForms";
        private const string IrsW2SegmentId = @"IRSW2";

        private readonly CustomSlotFactoryBase _oneCardinalitySlotFactory = new OneCardinalitySlotFactory();
        /// <summary>
        /// Entries are keyed by the source element's parent slot, so every element from one source
        /// page lands in the same list and shares one copy number.
        /// </summary>
        private readonly Dictionary<DataSlot, List<Tuple<Binding, IDataElement, int, DataSlot>>> slots =
            new Dictionary<DataSlot, List<Tuple<Binding, IDataElement, int, DataSlot>>>();

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> tuple, int sequence, ISlotFactory parentFactory = null)
        {
            var binding = tuple.Item1;
            var source = tuple.Item2;

            // No junctions represents a single cardinality slot
            var junctions = binding.Source.GetCardinalityJunctionSegments().Count();
            // With no cardinality junction segments there is nothing to group, so the element is
            // placed at once and never cached.
            if (junctions == 0)
            {
                return _oneCardinalitySlotFactory.CreateSlot(destSlot, tuple, sequence);
            }

            var sourceSlot = tuple.Item2.Slot;
            var parentSlot = sourceSlot.Parent;

            // Create and cache the slot as a 1:1 for later use but do not return it yet
            // It is less complex to manipulate uniform types
            var destSlotNoGroup = _oneCardinalitySlotFactory.CreateSlot(destSlot, tuple, sequence);
            // Only the 1:1 slot is cached here; returning null defers placement to
            // DoPostProcessing, which emits every cached element.
            var collection = slots.GetOrAdd(parentSlot, () => new List<Tuple<Binding, IDataElement, int, DataSlot>>());
            var t = Tuple.Create(binding, source, sequence, destSlotNoGroup);
            collection.Add(t);

            return null;
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            // There are no 2:N custom d:n slots created
            if (slots.Count == 0)
            {
                return;
            }

            foreach (var kvp in slots)
            {
                // Copy the slots in case we need to refer to the original list
                var sortedBySequence = kvp.Value.OrderBy(t => t.Item3).ToList();
                if (sortedBySequence.Count == 0)
                {
                    continue;
                }
                var parentSlotNoGroup = kvp.Key;

                // In innermost cardinality slot will have the max segment copy.
                var copies = parentSlotNoGroup.LastSegment.Copy;

                // Both copies will have the same number of copies
                foreach (var t in sortedBySequence)
                {
                    var slot = t.Item4;
                    int i = t.Item3;
                    var src = t.Item2;

                    slot = ReplaceCopyOnSegment(slot, WithholdingFormsSegmentId, copies);
                    slot = ReplaceCopyOnSegment(slot, IrsW2SegmentId, copies);

                    builder.Add(new DataElement(slot, src.Value, src, i));
                }
            }

            slots.Clear();
        }
    }
}
