using System;

namespace Sollavo.Core.Validation
{
    /// <summary>
    /// Represents an <see cref="IValidationRule"/> that consists of multiple validation rules. 
    /// Validation succeeds if ANY of its sub rules succeed. The rules are executed in the order in which they were supplied in the constructor.
    /// </summary>
    public class ChoiceValidationRule : IValidationRule
    {
        #region Fields
        private readonly IValidationRule[] _rules;
        #endregion

        public ChoiceValidationRule(params IValidationRule[] rules)
        {
            _rules = rules;
        }
        public ValidationResult Execute(Object value)
        {

            // Stops at the first success and returns that rule's result. Later rules are not
            // executed.
            foreach (var rule in _rules)
            {
                var result = rule.Execute(value);
                if (result.Succeeded) return result;
            }
            // Reached when every rule failed or none were supplied; individual error messages are
            // discarded.
            return new ValidationResult(false, "Unable to match any of the available choices.");
        }
    }

}
