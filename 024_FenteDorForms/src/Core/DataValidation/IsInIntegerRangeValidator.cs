#region Using...

using System;
using System.Text;
using System.Globalization;
using FenteDor.Forms.Properties;

#endregion

namespace FenteDor.Forms.Core.DataValidation
{
    /// <summary>
    /// Passes if the value lies in any one of the parameter ranges. The bounds are inclusive, so
    /// with the range 1-10, both 1 and 10 pass.
    /// </summary>
    [DataValidator("IsInIntegerRange")]
    internal class IsInIntegerRangeValidator : Validator
    {
        protected static bool IsInRange(Int64 intValue, ValidatorParameter param)
        {
            // Check the boundaries
            return (intValue >= param.RangeLowerBound && intValue <= param.RangeUpperBound) 
                ? true : false;
        }

        /// <summary>
        /// Generated string of integer ranges.
        /// </summary>
        /// <returns>string containing validator parameters</returns>
        private string RangesToString()
        {
            //Initialize the size description string builder with an initial size of 50.
            StringBuilder sb = new StringBuilder(50);
            string item;
            foreach (ValidatorParameter param in Parameters)
            {
                if (sb.Length != 0)
                    sb.Append(",\n");
                // A parameter's own error message replaces its range text. ErrorMessage must not
                // be null.
                if (param.ErrorMessage.Length > 0)
                    item = param.ErrorMessage;
                else
                    item = string.Format(CultureInfo.InvariantCulture, "\t{0}-{1}", param.RangeLowerBound, param.RangeUpperBound);

                sb.Append(item);
            }

            return sb.ToString();
        }

        protected override bool DoValidation(object target, ValidationResult context)
        {
            //Explicit conversion to Int64.
            Int64 intValue =  Convert.ToInt64(target, CultureInfo.CurrentCulture);

            // Loop throug all parameters
            foreach (ValidatorParameter param in Parameters)
            {
                // Exit with OK to indicate a match was found.
                if (IsInRange(intValue, param))
                    return true;
            }

            //If a match is not found with any of the ranges in the parameters then record an error.
            context.InsertMessage(Resources.IsInIntegerRangeValidatorNotInValidRange, intValue, RangesToString());
            return false;
        }

    }
}
