/*
 * Builds the destination slot for a source element when the binding's source path crosses
 * cardinality junctions, and defers to the one-cardinality factory when it crosses none. It walks
 * the destination segments and sets a copy number only on those that support multiple copies. The
 * first such segment takes the copy of the source segment at the first junction. The second takes
 * the sequence when there is one junction, or the copy of the source's last segment otherwise. Any
 * later copy-capable segment gets 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Etl.Processing
{
	public class NCardinalitySlotFactory : CustomSlotFactoryBase
	{
		private readonly CustomSlotFactoryBase _oneCardinalitySlotFactory = new OneCardinalitySlotFactory();
		public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> tuple, int sequence, ISlotFactory parentFactory = null)
		{
			var binding = tuple.Item1;
			var data = tuple.Item2;
			int sourceJunctions = binding.Source.GetCardinalityJunctionSegments().Count();
			if (sourceJunctions == 0)
			{
				return _oneCardinalitySlotFactory.CreateSlot(destSlot, tuple, sequence);
			}
			int[] sourceJunctionIndexes = binding.Source.GetCardinalityJunctionSegmentIndexes().ToArray();
			var sourceSegments = data.Slot.Segments.ToArray();
			var mustExist = data.Slot.HasMustExistSegment();
			// Starts at -1 so the first copy-capable destination segment is counted as 0.
			int multipleSegmentCount = -1;
			var segments = new List<DataSlotSegment>();
			foreach (var segment in destSlot.Segments.ToArray())
			{
				int copy = 1;
				if (segment.SupportsMultipleCopies())
				{
					multipleSegmentCount++;
					if (multipleSegmentCount == 0)
					{
						// Example: junction indexes [1] and source copies [1, 3, 1] give this
						// segment copy 3. With a single junction, the next copy-capable segment
						// then gets the sequence, say 2.
						copy = sourceSegments[sourceJunctionIndexes[multipleSegmentCount]].Copy;
					}
					else if (multipleSegmentCount == 1)
					{
						if (sourceJunctions == 1)
						{
							copy = sequence;
						}
						else
						{
							copy = data.Slot.LastSegment.Copy;
						}
					}
					else
					{
						copy = 1;
					}
				}

				var seg = new DataSlotSegment(segment.Id, copy, segment.HasMetadata ? segment.Metadata : null);
				// When the source slot has a must-exist segment, every output segment is flagged,
				// not just the matching one.
				if (mustExist)
				{
					seg.SetMustExist(true);
				}
				segments.Add(seg);
			}
			return new DataSlot(segments);
		}
	}
}
