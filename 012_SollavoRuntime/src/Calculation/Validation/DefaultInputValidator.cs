using System.Globalization;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// The validator of a cell that names no rules: every keystroke is let through, and a committed
    /// entry is a number when it reads as one (in the current culture, with group separators and a
    /// currency sign), else the text as typed.
    /// </summary>
    public class DefaultInputValidator : IInputValidator
    {
        public DefaultInputValidator(ICellBase cell)
        {
        }

        public bool ValidateInput(string text, out RuntimeValue value)
        {
            double number;
            if (double.TryParse(text, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out number))
            {
                value = RuntimeValue.Create(number);
            }
            else
            {
                value = RuntimeValue.Create(text);
            }
            return true;
        }

        public bool ProcessInput(string enteredText, ref string text, ref int selectionStart, ref int selectionLength)
        {
            return false;
        }
    }
}
