namespace Sollavo.Core.Validation
{
    /// <summary>
    /// Represents an <see cref="IValidationRule"/> that checks whether a string is of the right length.
    /// </summary>
    public partial class LengthValidationRule : IValidationRule
    {
        #region Private fields
        /// <summary>
        /// The length that a validated string is checked against.
        /// </summary>
        private int _length;
        #endregion
        public LengthValidationRule(int length)
        {
            _length = length;
        }

        public ValidationResult Execute(object value)
        {
            var text = value as string;
            return text != null && text.Length == _length ? ValidationResult.True : new ValidationResult(false, "The value must be " + _length + " characters long.");
        }
    }
}
