/*
 * Builds a list of data slots from a schema walk, with one slot for each element or attribute
 * visited. Each start pushes that node's name, attribute flag and maximum occurrence onto a stack.
 * The matching end records a slot made from the whole stack and then pops it, so the walker must
 * pair every start with its end. Slots build up across walks and are never cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Sollavo.Core.Values;

namespace Sollavo.Etl.Xml.Schema
{
	public class DataSlotXmlSchemaProcessor : XmlSchemaProcessorBase
	{
		private readonly IList<DataSlot> _slots = new List<DataSlot>();
		private readonly Stack<SegmentInfo> _stack = new Stack<SegmentInfo>();

		#region Overrides

		public override void StartElement(XmlSchemaElement node)
		{
            var tmpSegmentInfo = new SegmentInfo { Name = node.QualifiedName.Name, MaxOccurs = GetMaxOccurs(node)};
			_stack.Push(tmpSegmentInfo);
		}

		public override void EndElement()
		{
			// The slot is recorded before the pop so that the node being closed becomes the slot's
			// last segment.
			_slots.Add(GetCurrentSlot());
			_stack.Pop();
		}

		public override void StartAttribute(XmlSchemaAttribute node)
		{
			_stack.Push(new SegmentInfo { Name = node.QualifiedName.Name, IsAttribute = true });
		}

		public override void EndAttribute()
		{
			_slots.Add(GetCurrentSlot());
			_stack.Pop();
		}

		#endregion

		public IEnumerable<DataSlot> Slots
		{
			get { return _slots; }
		}

		private DataSlot GetCurrentSlot()
		{
			// A stack enumerates from the top, so Reverse gives root-first order, for example
			// Return, Header, id.
			var segments = _stack.Reverse().Select(CreateSegment);
			return new DataSlot(segments);
		}

		private static DataSlotSegment CreateSegment(SegmentInfo si)
		{
			var tmpSegment = new DataSlotSegment(si.Name);


			if (si.IsAttribute)
				tmpSegment.Metadata.SetValue(StandardMetadata.DataSlotSegmentIsAttribute, Variant.Create(true));

			// An unbounded element reaches here as int.MaxValue. Attributes keep MaxOccurs 0, so
			// they are never flagged as multiple.
			if (si.MaxOccurs > 1)
                tmpSegment.Metadata.SetValue(StandardMetadata.DataSlotSegmentAllowsMultiple, Variant.Create(true));

			return tmpSegment;
		}

		#region Nested type: SegmentInfo

		private class SegmentInfo
		{
            public string Name { get; set; }
            public bool IsAttribute { get; set; }
            public int MaxOccurs { get; set; }
		}

        #endregion
	}
}
