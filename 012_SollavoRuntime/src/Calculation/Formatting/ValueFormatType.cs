namespace Sollavo.Runtime.Calculation.Formatting
{
    /// <summary>
    /// How a cell's value format rule is read; stored as its number in the presentation streams
    /// and records.
    /// </summary>
    public enum ValueFormatType
    {
        General,
        String,
    }
}
