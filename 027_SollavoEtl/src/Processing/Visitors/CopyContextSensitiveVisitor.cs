/*
 * Walks a mapping-node tree depth first and, for each leaf, adds a data element to the shared
 * element set, with a slot rebuilt from the segments and occurrences of the leaf and all its
 * ancestors.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Processing.Visitors
{
    public class CopyContextSensitiveVisitor : IValueNodeVisitor<DataSlotMappingNode>
    {
        private readonly IDataElementSet _elementSet;

        public CopyContextSensitiveVisitor(IDataElementSet elementSet)
        {
            _elementSet = elementSet;
        }

        public string Name => GetType().Name;

        public void Visit(DataSlotMappingNode node)
        {
            node.Children.ForEach(child => child.Visit(this));
            // Only leaves add elements; a parent matters only through its segment in its
            // descendants' slots.
            if (node.Children.Any()) return;
            var slot = GetModifiedSlot(node);
            _elementSet.Add(new DataElement(slot, node.Value, node.Element, 0));
        }

        private class SegmentInfo
        {
            public DataSlotSegment Segment { get; set; }
            public int Occurrence { get; set; }
        }

        private static DataSlot GetModifiedSlot(DataSlotMappingNode node)
        {
            Stack<SegmentInfo> stack = new Stack<SegmentInfo>();

            stack.Push(new SegmentInfo { Segment = node.Segment, Occurrence = node.Occurrence });
            DataSlotMappingNode n = node;
            while (n.Parent != null)
            {
                n = (DataSlotMappingNode)n.Parent;
                stack.Push(new SegmentInfo { Segment = n.Segment, Occurrence = n.Occurrence });
            }

            // The stack yields the root first, so segments run root to leaf, and occurrence 0
            // becomes copy 1, e.g. occurrences 0 then 2 give copies 1 then 2.
            return new DataSlot(stack.Select(si => new DataSlotSegment(si.Segment.Id, si.Occurrence == 0 ? 1 : si.Occurrence)));
        }
    }
}
