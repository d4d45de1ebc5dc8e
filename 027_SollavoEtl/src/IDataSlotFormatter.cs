/*
 * Turns a DataSlot into text and exposes a formatter for single segments.
 */
namespace Sollavo.Etl
{
    public interface IDataSlotFormatter
    {
        IDataSlotSegmentFormatter SegmentFormatter { get; }

        string Format(DataSlot slot);
    }
}
