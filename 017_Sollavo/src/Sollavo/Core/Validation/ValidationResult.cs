using System;

namespace Sollavo.Core.Validation
{
    /// <summary>
    /// Represents the result of a validation operation. The result object can contain information about the error that took place during validation.
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// These are shared mutable static fields, so reassigning them changes every caller that
        /// uses them, including AggregateValidationRule.
        /// </summary>
        public static ValidationResult True = new ValidationResult(true, String.Empty);
        /// <summary>
        /// Generic failure result whose message is only a placeholder.
        /// </summary>
        public static ValidationResult False = new ValidationResult(false, "Default Error");

        #region Public properties
        /// <summary>
        /// Whether the validation process succeeded.
        /// </summary>
        public bool Succeeded { get; private set; }
        /// <summary>
        /// The error message associated with the validation.
        /// </summary>
        public String ErrorMessage { get; private set; }
        #endregion
        public ValidationResult(bool succeeded, String errorMessage)
        {
            ErrorMessage = errorMessage;
            Succeeded = succeeded;
        }
    }
}
