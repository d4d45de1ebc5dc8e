/*
 * Formats one DataSlotSegment as a string.
 */
namespace Sollavo.Etl
{
    public interface IDataSlotSegmentFormatter
    {
        string Format(DataSlotSegment segment);
    }
}
