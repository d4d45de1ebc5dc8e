using System;

namespace Sollavo.Core.Validation
{
    /// <summary>
    /// Represents an <see cref="IValidationRule"/> that consists of multiple validation rules. 
    /// Validation succeeds if ALL of its sub rules succeed. The rules are executed in the order in which they were supplied in the constructor.
    /// </summary>
    public class AggregateValidationRule : IValidationRule
    {
        #region Fields
        private readonly IValidationRule[] _rules;
        #endregion
        public AggregateValidationRule(params IValidationRule[] rules)
        {
            _rules = rules;
        }
        public ValidationResult Execute(Object value)
        {
            // Sub-rules run in constructor order and stop at the first failure, whose result is
            // returned as is. With no rules this always succeeds.
            foreach (var rule in _rules)
            {
                var result = rule.Execute(value);
                if (!result.Succeeded) return result;
            }
            // Returns the shared True instance instead of a sub-rule's own success message.
            return ValidationResult.True;
        }
    }
}
