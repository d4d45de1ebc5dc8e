/*
 * Checks a value shaped AAA-GG-SSSS: the first three digits must be 900–999, the middle two
 * exactly 93, and the last four 0–9999. Initialization adds only an integer-range child for
 * 900930000–999939999 and does not call the base initialization, so the IsString, HasLength and
 * IsInteger children of IsTINValidator are not added here. Validation reads context.Value rather
 * than target, removes dashes, cuts the digits into three parts, and clears context.IsValid on any
 * mismatch.
 */
using System;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsATIN")]
    internal class IsATINValidator : IsTINValidator {

        protected override void DoInitialization() {
            ValidatorParameter[] rangeParam = {
                new ValidatorParameter("r1", 900930000, 999939999, "900-93-0000 to 999-93-9999")
            };
            AddChild(GetValidator("IsInIntegerRange", rangeParam));
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            // The part checks run only while context.IsValid is still true. A failure from earlier
            // or from here inserts the message once, below.
            if (context.IsValid) {
                string strValue = (string)context.Value;
                strValue = strValue.Replace("-", String.Empty);

                // For "900-93-1234", the dash-free "900931234" gives a=900, g=93 and s=1234, which
                // passes. Fewer than nine characters makes Substring throw
                // ArgumentOutOfRangeException.
                int a = Convert.ToInt32(strValue.Substring(0, 3), CultureInfo.InvariantCulture);
                int g = Convert.ToInt32(strValue.Substring(3, 2), CultureInfo.InvariantCulture);
                int s = Convert.ToInt32(strValue.Substring(5, 4), CultureInfo.InvariantCulture);

                if (!IsInRange(a, 900, 999)) {
                    context.IsValid = false;
                }
                if (g != 93) {
                    context.IsValid = false;
                }
                if (!IsInRange(s, 0, 9999)) {
                    context.IsValid = false;
                }

            }

            if (!context.IsValid) {
                context.InsertMessage(Resources.IsATINValidatorNotAValidATIN, target);
            }

            return context.IsValid;
        }
    }
}
