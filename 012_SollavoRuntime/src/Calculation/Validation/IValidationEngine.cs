namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// Runs the input rules a cell names in its metadata (PartialInputValidator, InputValidator).
    /// </summary>
    public interface IValidationEngine
    {
        /// <summary>
        /// True when text, still being typed, can become valid under the partial rule.
        /// </summary>
        bool IsPartialInputValid(string ruleName, string text);

        /// <summary>
        /// True when text is valid under the final rule; value is then the value it stands for.
        /// </summary>
        bool TryConvertInput(string ruleName, string text, out RuntimeValue value);
    }
}
