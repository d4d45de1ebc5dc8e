/*
 * Checks a value shaped AAA-GG-SSSS: the first three digits must be 900–999, the middle two 70–88,
 * and the last four 0–9999. Like IsATINValidator, initialization adds only an integer-range child
 * (900700000–999889999) and skips the base children. Validation reads context.Value, removes
 * dashes, splits the digits, and clears context.IsValid on any mismatch.
 */
using System;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsITIN")]
    internal class IsITINValidator : IsTINValidator {

        protected override void DoInitialization() {
            ValidatorParameter[] rangeParam = {
                new ValidatorParameter("r1", 900700000, 999889999, "900-70-0000 to 999-88-9999")
            };
            AddChild(ValidatorFactory.GetValidator("IsInIntegerRange", rangeParam));
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            // The part checks run only when earlier checks left context.IsValid true.
            if (context.IsValid) {
                string strValue = (string)context.Value;
                strValue = strValue.Replace("-", String.Empty);

                // "912-75-1234" gives a=912, g=75 and s=1234 and passes. "912-93-1234" fails here
                // on g=93, although IsATINValidator accepts it. Fewer than nine digits makes
                // Substring throw.
                int a = Convert.ToInt32(strValue.Substring(0, 3), CultureInfo.InvariantCulture);
                int g = Convert.ToInt32(strValue.Substring(3, 2), CultureInfo.InvariantCulture);
                int s = Convert.ToInt32(strValue.Substring(5, 4), CultureInfo.InvariantCulture);

                if (!IsInRange(a, 900, 999)) {
                    context.IsValid = false;
                }
                if (!IsInRange(g, 70, 88)) {
                    context.IsValid = false;
                }
                if (!IsInRange(s, 0, 9999)) {
                    context.IsValid = false;
                }
            }

            if (!context.IsValid) {
                context.InsertMessage(Resources.IsITINValidatorNotAValidITIN, target);
            }

            return context.IsValid;
        }

    }
}
