/*
 * Checks whether a value is an instance of a given type; subclasses and implementations of the
 * type also pass.
 */
using System;

namespace Sollavo.Core.Validation
{
    public partial class IsOfTypeValidationRule : IValidationRule
    {
        #region Private fields
        private Type _type;
        #endregion
        public IsOfTypeValidationRule(Type type)
        {
            _type = type;
        }

        public ValidationResult Execute(Object value)
        {
            // IsInstanceOfType returns false for null, so a null value always fails. For
            // typeof(string), a value of 5 fails with the message "The value is not of type
            // String."
            return _type.IsInstanceOfType(value) ? ValidationResult.True : new ValidationResult(false, "The value is not of type " + _type.Name + ".");
        }
    }
}
