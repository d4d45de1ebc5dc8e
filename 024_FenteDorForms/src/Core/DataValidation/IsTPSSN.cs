/*
 * Accepts a value when either the IsSSN or the IsITIN child validator accepts it, trying them in
 * that order. Each child writes to its own fresh result that copies Value and OriginalValue. A
 * failing child's messages therefore reach the caller only when no child passes.
 */
using System.Collections.Generic;

namespace FenteDor.Forms.Core.DataValidation
{
    [DataValidator("tpssn")]
    internal class IsTPSSN : Validator
    {
        protected override void DoInitialization()
        {
            AddChild(ValidatorFactory.GetValidator("IsSSN"));
            AddChild(ValidatorFactory.GetValidator("IsITIN"));
        }

        protected override bool DoValidation(object target, ValidationResult context)
        {
            return context.IsValid;
        }

		protected override bool ProcessChildValidators(ValidationResult resultContext, object processedTarget)
		{
			List<ValidationResult> results = new List<ValidationResult>();
			foreach (Validator validator in Children)
			{
				ValidationResult childResult = new ValidationResult();
				childResult.OriginalValue = resultContext.OriginalValue;
				childResult.Value = resultContext.Value;
				results.Add(childResult);

				// The first passing child ends the loop, so IsITIN does not run once IsSSN passes.
				if (validator.Validate(processedTarget, childResult))
					return true;
			}

			// Add all the child validators results
			foreach (ValidationResult currentResult in results)
				resultContext.AddMessages(currentResult.Messages);
			resultContext.IsValid = false;

			return false;
		}
    }
}
