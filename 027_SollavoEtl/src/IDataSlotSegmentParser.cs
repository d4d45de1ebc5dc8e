/*
 * Parses a string into one DataSlotSegment.
 */
namespace Sollavo.Etl
{
    public interface IDataSlotSegmentParser
    {
        DataSlotSegment Parse(string value);
    }
}
