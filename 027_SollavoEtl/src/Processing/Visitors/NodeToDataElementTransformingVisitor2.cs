/*
 * Holds two visitors that turn a mapping tree into data elements. Both visit the children before
 * the node itself, so children are added before their parents. The first adds every node except
 * parents with an empty value. It uses the node's own slot and flags its last segment must-exist
 * when the source element's slot has such a segment. The second adds only leaves and rebuilds each
 * slot from root to leaf, using each node's occurrence as the copy number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Model;
using Sollavo.Etl.Processing;
using Sollavo.Core.Metadata;

namespace Sollavo.Etl.Processing.Visitors
{
	public class NodeToDataElementTransformingVisitor2 : IValueNodeVisitor<DataSlotMappingNode>
	{
		readonly IDataElementSet _elementSet;
		public NodeToDataElementTransformingVisitor2(IDataElementSet elementSet)
		{
			_elementSet = elementSet;
		}

		#region IValueNodeVisitor<DataSlotMappingNode> Members

		public string Name { get { return GetType().Name; } }

		public void Visit(DataSlotMappingNode node)
		{
			node.Children.ForEach(child => child.Visit(this));

			// Only parents with an empty value are skipped; a leaf is added even when its value is
			// empty.
			if (node.Children.Any() && node.ValueIsEmpty)
			{
				return;
			}

			// Nodes with no source element never get the must-exist flag.
			var mustExist = node.Element != null && node.Element.Slot.HasMustExistSegment();
			if (mustExist)
			{
				node.Slot.LastSegment.SetMustExist(true);
			}

			_elementSet.Add(new DataElement(node.Slot, node.Value, node.Element, 0) );
		}
		#endregion
	}

	public class NodeToDataElementTransformingVisitor : IValueNodeVisitor<DataSlotMappingNode>
	{
		readonly IDataElementSet _elementSet;
		public NodeToDataElementTransformingVisitor(IDataElementSet elementSet)
		{
			_elementSet = elementSet;
		}

		#region IValueNodeVisitor<DataSlotMappingNode> Members

		public string Name { get { return GetType().Name; } }

		public void Visit(DataSlotMappingNode node)
		{
			node.Children.ForEach(child => child.Visit(this));

			if(node.Children.Any())
			{
				return;
			}

			var slot = GetModifiedSlot(node);
			_elementSet.Add(new DataElement(slot, node.Value, node.Element, 0));
		}
		#endregion

		private static DataSlot GetModifiedSlot(DataSlotMappingNode node)
		{
			// The walk goes from leaf to root, so pushing onto a stack yields the segments in
			// root-to-leaf order.
			var stack = new Stack<SegmentInfo>();

			var n = node;
			stack.Push(CreateSegmentInfo(n));
			while (n.Parent != null)
			{
				// Every ancestor must be a DataSlotMappingNode, or this cast throws.
				n = ((DataSlotMappingNode) n.Parent);
				stack.Push(CreateSegmentInfo(n));
			}

			// An occurrence of 0, meaning the node was never numbered, becomes copy 1.
			return new DataSlot(stack.Select(si => new DataSlotSegment(si.Segment.Id, si.Occurrence == 0? 1: si.Occurrence, si.Metadata)));
		}

		private class SegmentInfo
		{
			public DataSlotSegment Segment { get; set; }
			public int Occurrence { get; set; }
			public IMetadata Metadata { get; set; }
		}

		private static SegmentInfo CreateSegmentInfo(DataSlotMappingNode node)
		{
			SegmentInfo info = new SegmentInfo
			                   	{
			                   		Segment = node.Segment,
			                   		Occurrence = node.Occurrence,
			                   		Metadata = node.Segment.HasMetadata ? node.Segment.Metadata : null,
			                   	};
			
			return info;
		}
	}
}
