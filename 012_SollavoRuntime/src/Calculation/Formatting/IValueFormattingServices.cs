using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Calculation.Formatting
{
    /// <summary>
    /// Turns an element's value into text by a cell's value format.
    /// </summary>
    public interface IValueFormattingServices
    {
        FormattedValue FormatCellValue(ValueFormat format, IRuntimeElement element);
    }
}
