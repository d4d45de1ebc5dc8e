/*
 * Gives sequence numbers for source slots that feed one destination slot, with a lookup that finds
 * the tracker for another destination.
 */
namespace Sollavo.Etl.Processing
{
    public interface ISequenceTracker
    {
        DataSlot DestinationSlot { get; }

        int GetSequence(DataSlot sourceSlot);

        ISequenceTrackerLookup Lookup { get; }
    }

    public interface ISequenceTrackerLookup
    {
        ISequenceTracker GetTracker(DataSlot destSlot);
    }
}
