using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// This custom slot factory identifies and organizes the "Line Description" portion of a document.
    /// normally these come across fragmented. this factory waits to do the grouping and positioning
    /// until the <see cref="DoPostProcessing">post processing</see> phase. This solves the problem were we are
    /// unable to identify the end of the Line Description if we were dealing with a line by line approach.
    /// </summary>
    public class Custom8832SlotFactory : CustomSlotFactoryBase
    {
        private readonly IList<Tuple<DataSlot, IDataElement, int>> items = new List<Tuple<DataSlot, IDataElement, int>>();

        /// <summary>
        /// Only line description fragments are kept; every other element is dropped, because null
        /// is always returned.
        /// </summary>
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> tuple, int sequence, ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException("parentFactory", "The Custom8832SlotFactory requires a parent slot factory to use by default");
            }

            DataSlot slot = parentFactory.CreateSlot(destSlot, tuple, sequence);
            IDataElement source = tuple.Item2;
            if (IsSegmentLineDescription(source.Slot.LastSegment.Id))
            {
                items.Add(new Tuple<DataSlot, IDataElement, int>(slot, source, sequence));
            }
            return null;
        }

        private static bool IsSegmentLineDescription(string lastSegmentId)
        {
            // Exactly one match of "LINE-" followed by a digit is required, compared without
            // regard to case.
            var matches = Regex.Matches(lastSegmentId, @"(LINE\-[0-9])", RegexOptions.IgnoreCase);
            return matches.Count == 1;
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            if (items.Count == 0)
            {
                return;
            }
            
            // Fragments are joined in arrival order with no separator, so the order of CreateSlot
            // calls sets the text.
            var combinedValue = new StringBuilder();
            foreach (var tuple in items)
            {
                combinedValue.Append(tuple.Item2.Value);
            }

            var sourceTuple = items.FirstOrDefault();
            if (sourceTuple == null)
            {
                return;
            }

            // The joined text is written once, at the slot, source and sequence of the first
            // fragment.
            builder.Add(new DataElement(sourceTuple.Item1, combinedValue.ToString(), sourceTuple.Item2, sourceTuple.Item3));

            items.Clear();
        }
    }
}
