/*
 * Keeps one sequence tracker per slot, created on first request and reused afterwards, so
 * numbering continues across calls.
 */
using System.Collections.Generic;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Processing
{
	public class SequenceTrackerLookup : ISequenceTrackerLookup
	{
		readonly IDictionary<DataSlot, ISequenceTracker> _trackers = new Dictionary<DataSlot, ISequenceTracker>();
		public ISequenceTracker GetTracker(DataSlot slot)
		{
			return _trackers.GetOrAdd(slot, k => new SequenceTracker(k));
		}
	}
}
