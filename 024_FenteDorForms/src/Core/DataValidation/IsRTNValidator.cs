/*
 * Accepts a string only if it is nine characters long and its first two characters, read as a
 * number, fall in 1–12 or 21–32; otherwise it adds the IsInvalidRTN message.
 */
using System;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation
{
    [DataValidator("IsRTN")]
    internal class IsRTNValidator : Validator
    {
        protected static bool IsInRange(Int64 intValue, Int64 lowerBound, Int64 upperBound)
        {
            if (intValue >= lowerBound && intValue <= upperBound)
            {
                return true;
            }
            return false;
        }

        protected override bool DoValidation(object target, ValidationResult result)
        {
            string targetString = (string)target;

            if (targetString.Length != 9)
            {
                result.IsValid = false;
            }

            if (result.IsValid)
            {
                // Example: "021000021" gives 2, which is in range, while "150000000" gives 15 and
                // fails. If the first two characters don't parse, the FormatException is caught by
                // the base Validate.
                int check = Convert.ToInt32(targetString.Substring(0, 2), CultureInfo.InvariantCulture);
                if (!(IsInRange(check, 1, 12) || IsInRange(check, 21, 32)))
                {
                    result.IsValid = false;
                }
            }

            if (!result.IsValid)
            {
                result.InsertMessage(Resources.IsInvalidRTN, target);
            }
            return result.IsValid;
        }
    }
}
