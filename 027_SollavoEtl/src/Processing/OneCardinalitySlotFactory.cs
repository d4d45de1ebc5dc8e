/*
 * Builds a destination slot for a source element whose binding crosses no cardinality junction,
 * copying the source's copy numbers onto the destination's copy-capable segments. Other
 * destination segments get copy 1, and if the source has a must-exist segment every output segment
 * is flagged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.EtlExtension;
using Sollavo.Etl.EtlExtension.Metadata;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Processing
{
	public class OneCardinalitySlotFactory : CustomSlotFactoryBase
	{
		public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> tuple, int sequence, ISlotFactory parentFactory = null)
		{
			var data = tuple.Item2;

			DataSlot source = data.Slot;
			var outputSegments = new List<DataSlotSegment>();
			// Source segments that can repeat or already have a copy above 1 are queued deepest
			// first. Destination segments are walked top-down, so source copies A(2), B(5) give
			// the first copy-capable destination segment 5 and the second 2.
			var sourceCopyQueue = new Queue<DataSlotSegment>(source.Segments.Where(s => s.SupportsMultipleCopies() || s.Copy > 1).Reverse());
			var destSegments = destSlot.Segments.ToArray();
			// LastOrDefault yields 0 when the destination has no junctions, and the "> 0" test
			// below then switches off the sequence branch.
			int destCardinalityPath = destSlot.GetCardinalityJunctionSegmentIndexes().LastOrDefault();
			var mustExist = source.HasMustExistSegment();
			bool copyWithElementGroupProcessed = false;
			for (int i = 0; i < destSegments.Length; i++)
			{
				DataSlotSegment destinationSegment = destSegments[i];
				int copy = 1;
				if (destinationSegment.SupportsMultipleCopies())
				{
					if (sourceCopyQueue.Count > 0)
					{
						var segment = sourceCopyQueue.Dequeue();
						copy = segment.Copy;
					}
					else if (source.CardinalityJunctionCount == 0 && source.LastSegment.HasElementGroup && !copyWithElementGroupProcessed)
					{
						copy = GetCopyWithElementGroup(sequence, source);
						copyWithElementGroupProcessed = true;
					}
					else if (destCardinalityPath > 0 && i == destCardinalityPath)
					{
						copy = sequence;
					}
				}

				var seg = new DataSlotSegment(destinationSegment.Id, copy, destinationSegment.HasMetadata ? destinationSegment.Metadata : null);
				if (mustExist)
				{
					seg.SetMustExist(true);
				}
				outputSegments.Add(seg);
			}
			return new DataSlot(outputSegments);
		}

		/// <summary>
		/// The default ignores the sequence and returns the element group of the slot's last
		/// segment; subclasses can derive the copy differently.
		/// </summary>
		protected virtual int GetCopyWithElementGroup(int sequence, DataSlot slot)
		{
			return slot.LastSegment.ElementGroup;
		}
	}
}
