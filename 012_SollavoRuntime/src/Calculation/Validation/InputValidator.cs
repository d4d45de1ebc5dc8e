namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// Validates a cell's input by the rules it names: the partial rule on every keystroke, the
    /// final rule on commit; with a max length above 0 no longer text is taken.
    /// </summary>
    public class InputValidator : IInputValidator
    {
        private readonly string _partialInputRule;
        private readonly string _finalInputRule;
        private readonly int _maxLength;
        private readonly IValidationEngine _validationEngine;

        public InputValidator(string partialInputRule, string finalInputRule, int maxLength, IValidationEngine validationEngine)
        {
            _partialInputRule = partialInputRule;
            _finalInputRule = finalInputRule;
            _maxLength = maxLength;
            _validationEngine = validationEngine;
        }

        public bool ValidateInput(string text, out RuntimeValue value)
        {
            if (IsTooLong(text))
            {
                value = RuntimeValue.Unset;
                return false;
            }
            return _validationEngine.TryConvertInput(_finalInputRule, text, out value);
        }

        /// <summary>
        /// The input is always handled here: accepted, it replaces the selection and the caret
        /// follows it; refused, text and selection stay as they were.
        /// </summary>
        public bool ProcessInput(string enteredText, ref string text, ref int selectionStart, ref int selectionLength)
        {
            var proposed = text.Substring(0, selectionStart) + enteredText + text.Substring(selectionStart + selectionLength);
            if (IsTooLong(proposed) || !_validationEngine.IsPartialInputValid(_partialInputRule, proposed))
            {
                return true;
            }
            text = proposed;
            selectionStart += enteredText.Length;
            selectionLength = 0;
            return true;
        }

        private bool IsTooLong(string text)
        {
            return _maxLength > 0 && text.Length > _maxLength;
        }
    }
}
