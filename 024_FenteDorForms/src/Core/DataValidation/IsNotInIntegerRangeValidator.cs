/*
 * Validates that an integer lies outside every configured range, the inverse of the in-range
 * validator, and reuses its inherited IsInRange bounds check.
 */
#region Using...

using System;
using System.Globalization;
using FenteDor.Forms.Properties;

#endregion

namespace FenteDor.Forms.Core.DataValidation
{
    [DataValidator("IsNotInIntegerRange")]
    internal class IsNotInIntegerRangeValidator : IsInIntegerRangeValidator
    {
        protected override bool DoValidation(object target, ValidationResult context)
        {
            //Explicit conversion to Int64.
            Int64 intValue =  Convert.ToInt64(target, CultureInfo.CurrentCulture);

            // Loop through all parameters
            foreach (ValidatorParameter param in Parameters)
            {
                // Exit with a failure when a match was found.
                if (IsInRange(intValue, param))
                {
                    // Only the first range that contains the value is reported; the value and that
                    // range's bounds fill the message, and InsertMessage also marks the result
                    // invalid.
                    context.InsertMessage(Resources.IsNotInIntegerRangeValidatorInInvalidRange, intValue, param.RangeLowerBound, param.RangeUpperBound);
                    return false;
                }
            }

            // With no parameters the loop never runs, so every value passes.
            return true;
        }

    }
}
