/*
 * Validates a "month/day" string such as "2/28". It splits on '/', converts both parts to
 * integers, checks them against the factory's IsMonth and IsDay validators, and then checks the
 * day against the month's length in the current year. An IsString child is added at
 * initialization, and an earlier failure returns false at once.
 */
using System;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsMonthDay")]
    internal class IsMonthDayValidator : Validator {
        protected override void DoInitialization() {
            AddChild(GetValidator("IsString"));
        }

        protected override bool DoValidation(object target, ValidationResult context) {

            if (!context.IsValid) return false;
            // Split target along '/'
            // First and last values must be in range
            bool bValidationSuccess = true;
            string targetValue = (string)target;
            string[] targetParts = targetValue.Split('/');

            if (targetParts.Length != 2) {
                bValidationSuccess = false;
            }

            if (bValidationSuccess) {
                // Non-numeric parts such as "ab/12" make Convert.ToInt32 throw FormatException
                // rather than fail quietly.
                int iMonth = Convert.ToInt32(targetParts[0], CultureInfo.InvariantCulture);
                int iDay = Convert.ToInt32(targetParts[1], CultureInfo.InvariantCulture);
                // Unlike IsDate4Validator, the month is passed as an int. The day is checked only
                // after the month passes, because DateTime.DaysInMonth throws for a month outside
                // 1–12.
                bValidationSuccess &= ValidatorFactory.GetValidator("IsMonth").Validate(iMonth, context);
                if (bValidationSuccess) {
                    bValidationSuccess &= ValidatorFactory.GetValidator("IsDay").Validate(iDay, context);
                }
                if (bValidationSuccess) {
                    // The year is the clock's current year, so "2/29" passes only when run in a
                    // leap year, while "4/31" always fails because April has 30 days.
                    int iYear = DateTime.Now.Year;
                    int maxDay = DateTime.DaysInMonth(iYear, iMonth);
                    if (iDay > maxDay) {
                        bValidationSuccess = false;
                        context.InsertMessage(Resources.IsMonthDayInvalidDayForMonthAndYear, iDay, iMonth, iYear);
                    }
                }
            }

            return bValidationSuccess;
        }

    }
}
