/*
 * Registered as "IsDate" and "Date6". It accepts a DateTime as is, and accepts a string only if
 * DateTime.Parse can read it under the current culture.
 */
using System;
using System.Globalization;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsDate"),
     DataValidator("Date6")]
    internal class IsDate6Validator : Validator {
        protected override void DoInitialization() { }

        protected override bool DoValidation(object target, ValidationResult context) {
            if (target is DateTime) {
                return true;
            }
            // IsString is called directly here, not added as a child.
            bool bValidationSuccess = GetValidator("IsString").Validate(target, context);
            if (!bValidationSuccess) {
                return false;
            }
            string targetValue = (string)target;
            try {
                // The parsed value is discarded. Because the current culture decides the format,
                // the same text can pass on one machine and fail on another.
                DateTime.Parse(targetValue, CultureInfo.CurrentCulture);
            }
            catch (FormatException fEx) {
                bValidationSuccess = false;
                context.InsertMessage(fEx.Message);
            }
            return bValidationSuccess;
        }
    }
}
