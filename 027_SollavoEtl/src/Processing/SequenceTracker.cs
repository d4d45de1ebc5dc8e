/*
 * Hands out sequence numbers, counting from 1, to distinct copies seen under each parent slot.
 * Asking again for the same parent and copy returns the number it already got. Each tracker also
 * owns a lookup of trackers for deeper destination levels.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Model;
using Trace = System.Diagnostics.Trace;

namespace Sollavo.Etl.Processing
{
	[DebuggerDisplay("Tracker({DestinationSlot.ToString()})")]
	public  class SequenceTracker : ISequenceTracker
	{
		private readonly Dictionary<DataSlot, Dictionary<int,int>> _sequenceMap = new Dictionary<DataSlot, Dictionary<int, int>>();
		private readonly ISequenceTrackerLookup _lookup = new SequenceTrackerLookup();

		public SequenceTracker(DataSlot destinationSlot)
		{
			DestinationSlot = destinationSlot;
		}

		public DataSlot DestinationSlot { get; private set; }

			private int _sequence = 0;
		private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
		/// <summary>
		/// The key is the parent slot, then the copy of the slot's last segment, while the counter
		/// is shared by all parents. Example: P copy 3 gives 1, P copy 7 gives 2, P copy 3 again
		/// gives 1, and Q copy 3 gives 3.
		/// </summary>
		public int GetSequence(DataSlot slot)
		{
			var parent = slot.Parent;
			var copyMap = _sequenceMap.GetOrAdd(parent, new Dictionary<int,int>());
			return copyMap.GetOrAdd(slot.LastSegment.Copy, GetNewSequence);
		}

		public ISequenceTrackerLookup Lookup
		{
			get { return _lookup; }
		}

		private int GetNewSequence()
		{
			_sequence++;
			return _sequence;
		}
	}
}
