namespace Sollavo.Etl
{
    /// <summary>
    /// Builds a slot from its text form, one segment at a time.
    /// </summary>
    public interface IDataSlotParser
    {
        DataSlot Parse(string value);

        IDataSlotSegmentParser SegmentParser { get; }
    }
}
