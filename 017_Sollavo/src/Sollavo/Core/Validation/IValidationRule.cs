using System;

namespace Sollavo.Core.Validation
{
    /// <summary>
    /// Represents rule used to validate a value.
    /// </summary>
    /// <summary>
    /// Represents an rule that returns validation errors for a value.
    /// </summary>
    public interface IValidationRule
    {
        /// <summary>
        /// Validates the value and returns a result carrying an error message on failure.
        /// </summary>
        ValidationResult Execute(Object value);
    }
}
