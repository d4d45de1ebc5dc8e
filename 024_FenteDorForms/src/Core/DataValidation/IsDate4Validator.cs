/*
 * Validates a month/year string such as "12/2024": it splits on '/' and hands the two parts, still
 * as strings, to the factory's IsMonth and IsYear validators. Initialization also adds an IsString
 * child.
 */
using System;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsDate4"),
    DataValidator("Date4")]
    internal class IsDate4Validator : Validator {

        /// <summary>
        /// Fetched once in DoInitialization. GetValidator(name) returns the factory's shared
        /// instances, not private copies.
        /// </summary>
        private Validator _isMonth, _isYear;

        protected override void DoInitialization() {
            _isMonth = GetValidator("IsMonth");
            _isYear = GetValidator("IsYear");
            AddChild(GetValidator("IsString"));
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            bool bValidationSuccess = context.IsValid;
            if (bValidationSuccess) {
                string targetValue = (string)target;
                string[] targetParts = targetValue.Split('/');

                // "1/2/2024" splits into three parts and fails without any message from this
                // class.
                if (targetParts.Length != 2) {
                    bValidationSuccess = false;
                }
                if (bValidationSuccess) {
                    // The compound &= always evaluates its right side, so the year is still
                    // validated, and can add its own message, when the month has already failed.
                    bValidationSuccess &= _isMonth.Validate(targetParts[0], context);
                    bValidationSuccess &= _isYear.Validate(targetParts[1], context);
                }
            }
            return bValidationSuccess;
        }
    }
}
