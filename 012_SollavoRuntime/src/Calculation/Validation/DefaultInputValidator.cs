using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Forms.Values.Helpers;

namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// The validator of a cell that names no rules: every keystroke is let through, and a committed
    /// entry is read as the runtime reads a user's entry (an error name, a whole number, a number,
    /// a yes/no, else the text as typed).
    /// </summary>
    public class DefaultInputValidator : IInputValidator
    {
        public DefaultInputValidator(ICellBase cell)
        {
        }

        public bool ValidateInput(string text, out RuntimeValue value)
        {
            value = RuntimeValue.FromRawValue(ValueConverterHelper<RawValue>.CreateValueFromUserEntry(text));
            return true;
        }

        public bool ProcessInput(string enteredText, ref string text, ref int selectionStart, ref int selectionLength)
        {
            return false;
        }
    }
}
