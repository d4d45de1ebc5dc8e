/*
 * Maps source elements to destination elements through every binding of the pool whose source
 * matches the element's slot, giving one output element per binding. Destination copy numbers come
 * from a tree of sequence trackers, one per destination path level. The tree lives as long as the
 * mapper, so different source copies get consecutive destination copies across all values mapped.
 * Map collects the results into a dictionary-backed set.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Processing.Visitors;

namespace Sollavo.Etl.Processing
{
	public class ValueMapper
	{
		public ValueMapper(IBindingPool pool)
		{
			_pool = pool;
		}
		private readonly IBindingPool _pool;
		private readonly ISequenceTrackerLookup _trackers = new SequenceTrackerLookup();

		private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

		/// <summary>
		/// From the value slot's SegmentSlots it keeps the entries at levels where the binding's
		/// source segment supports multiple copies, and always the last entry. These are the source
		/// tokens later matched, in order, against the copy-capable destination levels.
		/// </summary>
		private static IEnumerable<DataSlot> GetSourceMappingSlots(Binding binding, DataSlot slot)
		{
			var slots = new List<DataSlot>();
			var sourceValueSlotSlots = slot.SegmentSlots.ToList();
			var bindingSourceSegments = binding.Source.SegmentSlots.ToList();
			for (int i = 0; i < slot.SegmentCount; i++)
			{
				var sourceValueSlot = sourceValueSlotSlots[i];
				if (i < slot.SegmentCount - 1)
				{
					if (bindingSourceSegments[i].SupportsMultipleCopies())
					{
						slots.Add(sourceValueSlot);
					}
				}
				else
				{
					slots.Add(sourceValueSlot);
				}
			}
			return slots;
		}

		private static IEnumerable<DataSlot> GetDestMappingSlots(Binding binding)
		{
			return binding.Destination.SegmentSlots;
		}

		public IEnumerable<IDataElement> MapValue(IDataElement value)
		{
			var bindings = _pool.GetBindings(value.Slot, BindingSelector.Source);
			if (!bindings.Any<Binding>())
			{
				Log.Trace("No Bindings found for {0}", value.Slot);
				return Enumerable.Empty<IDataElement>();
			}

			// The projection is lazy: elements are built, and trackers advanced, only when the
			// result is enumerated.
			return bindings.Select(binding => CreateElement(binding, value));
		}

		private IDataElement CreateElement(Binding binding, IDataElement value)
		{
			var srcTokens = new Queue<DataSlot>(GetSourceMappingSlots(binding, value.Slot));
			var bindingDestination = GetDestMappingSlots(binding);

			var currentTrackerLookup = _trackers;
			var aggregateDestinationTokens = new Queue<ISequenceTracker>();
			// Each level's tracker comes from the lookup of the tracker above it, so the same
			// destination segment under different parents is numbered separately.
			foreach (var bindingToken in bindingDestination)
			{
				var destinationToken = bindingToken;
				var tracker = currentTrackerLookup.GetTracker(destinationToken);
				aggregateDestinationTokens.Enqueue(tracker);
				currentTrackerLookup = tracker.Lookup;
			}

			// With an element group on a nested copied source, the outermost source token is
			// dropped so the remaining tokens line up with the deeper destination levels.
			bool isCopyWithElementGroupNesting = srcTokens.Count > 1 &&
			                                     value.Slot.LastSegment.HasElementGroup &&
			                                     binding.Source.Segments.Any(s => s.SupportsMultipleCopies());

			if (isCopyWithElementGroupNesting)
			{
				srcTokens.Dequeue();
			}

			var newDestinationSegments = new List<DataSlotSegment>();
			foreach (var bindingToken in bindingDestination)
			{
				var tracker = aggregateDestinationTokens.Dequeue();

				DataSlotSegment segment = bindingToken.LastSegment;
				// A copy-capable level takes the next source token and asks its tracker for the
				// sequence of that token's copy; other levels, or levels left once the tokens run
				// out, get copy 1.
				if (segment.SupportsMultipleCopies() && srcTokens.Count > 0)
				{
					var srcToken = srcTokens.Dequeue();
					var copy = tracker.GetSequence(srcToken);
					newDestinationSegments.Add(new DataSlotSegment(segment.Id, copy));
				}
				else
				{
					newDestinationSegments.Add(new DataSlotSegment(segment.Id, 1));
				}
			}

			var destinationSlot = new DataSlot(newDestinationSegments);
			var element = new DataElement(destinationSlot, value.Value, value, 0);
			// Only the last destination segment inherits the must-exist flag.
			if (value.Slot.LastSegment.MustExist())
			{
				element.Slot.LastSegment.SetMustExist(true);
			}
			return element;
		}
		public IDataElementSet Map(IDataElementSet dataElements)
		{
			var newElements = new DictionaryDataElementSet();

			foreach (var dataElement in dataElements.Elements)
			{
				MapValue(dataElement).ForEach(newElements.Add);
			}

			return newElements;
		}
	}
}
