using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// Holds D4Property values back and re-emits them numbered across copies by copy and original
    /// element group.
    /// </summary>
    public class PASchD4SlotFactory : CustomSlotFactoryBase
    {
        /// <summary>
        /// Added list to hold Property nodes temporarily and process latter to avoid element slip in.
        /// </summary>
        private readonly List<Tuple<int, IDataElement, DataSlot, int>> _schDPropertyNodes = new List<Tuple<int, IDataElement, DataSlot, int>>();

        /// <summary>
        /// Override method from <see cref="CustomSlotFactoryBase"/> abstract base class.
        /// Added Object to hold D4Property temporarily.
        /// D4Property elements arrive out of order which need to be corrected.
        /// </summary>
        /// <param name="destSlot"></param>
        /// <param name="data"></param>
        /// <param name="sequence"></param>
        /// <param name="parentFactory"></param>
        /// <returns></returns>
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            var targetSlot = parentFactory.CreateSlot(destSlot, data, sequence);
            var dataSlot = data.Item2.Slot;
            var dataSegments = dataSlot.Segments.ToArray();
            // The source slot must have at least three segments; the third segment's copy is taken
            // as the schedule copy number.
            var dataSegment = dataSegments[2];
            var dataSegmentCopy = dataSegment.Copy;
            DataSlot returnSlot = null;
            // A substring test on the destination id, so any destination id containing D4Property
            // is captured.
            if (destSlot.Id.Contains("D4Property"))
            {
                _schDPropertyNodes.Add(new Tuple<int, IDataElement, DataSlot, int>(
                    data.Item2.Slot.LastSegment.OriginalElementGroup,
                    data.Item2,
                    targetSlot,
                    dataSegmentCopy));
                return returnSlot;
            }
            else
            {
                return targetSlot;
            }
        }

        /// <summary>
        /// Process D4 nested Property nodes correctly.
        /// Correcting out of order element
        /// </summary>
        /// <param name="builder"></param>
        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            // Sorted by copy, then original element group, so properties come out in document
            // position regardless of arrival order.
            foreach (var t in _schDPropertyNodes.OrderBy(t => t.Item4).ThenBy(t => t.Item1))
            {
                //  5 max elements per schedule copy
                var number = ((5 * (t.Item4 - 1)) + t.Item1);
                var newSlot = ReplaceCopyOnSegment(t.Item3, "D4Property", number);
                builder.Add(new DataElement(newSlot, t.Item2.Value, t.Item2, t.Item2.Order));
            }

            _schDPropertyNodes.Clear();
        }

    }
}
