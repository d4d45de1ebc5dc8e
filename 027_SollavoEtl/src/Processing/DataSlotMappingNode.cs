/*
 * A ValueNode for the slot-mapping tree. It adds a settable Occurrence number and makes the base
 * create children of its own type.
 */
using System.Diagnostics;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Processing
{
    [DebuggerDisplay("DataSlotMappingNode(Slot: {Slot}, ElementGroup:{ElementGroup})")]
    public class DataSlotMappingNode : ValueNode
    {
        public DataSlotMappingNode(ValueNode parent, DataSlotSegment segment) : base(parent, segment)
        {
        }

        /// <summary>
        /// Keeps every child node the base creates as a DataSlotMappingNode.
        /// </summary>
        protected override ValueNode CreateNode(ValueNode parent, DataSlotSegment segment)
        {
            return new DataSlotMappingNode(parent, segment);
        }

        public int Occurrence { get; set; }
    }
}
