namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A cell format used as a change: Flags tells which of its members were set.
    /// </summary>
    public interface ICellFormatDelta : ICellFormat
    {
        CellFormatDeltaFlags Flags { get; }
    }
}
