/*
 * Formats values by plain string conversion: both methods ignore the format rule or cell format
 * and return the value's AsString text, with null as the second part of the result.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class DefaultValueFormattingServices : Sollavo.Runtime.Calculation.Formatting.IValueFormattingServices
    {
        public Sollavo.Runtime.Calculation.Formatting.FormattedValue FormatValue(string formatRule, Sollavo.Runtime.Values.RuntimeValue value)
        {
            return new Sollavo.Runtime.Calculation.Formatting.FormattedValue(value.AsString, null);
        }

        public Sollavo.Runtime.Calculation.Formatting.FormattedValue FormatCellValue(Sollavo.Runtime.Calculation.Formatting.ValueFormat format, Sollavo.Runtime.Calculation.Values.IRuntimeElement element)
        {
            // The text comes from the element's Value, so the element must not be null.
            return new Sollavo.Runtime.Calculation.Formatting.FormattedValue(element.Value.AsString, null);
        }
    }
}
