using System;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsZipCode")]
    internal class IsZipCodeValidator : Validator {
        private Validator _zipValidator;
        protected override void DoInitialization() {
            // IsInteger accepts a sign, so the first part is also required to start with a digit.
            _zipValidator = GetValidator("IsInteger");
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            bool bIsValid = true;
            string targetValue = (string)target;
            // "12345-6789" splits into the five-digit zip and the plus-four part; a non-string
            // target throws.
            string[] targetParts = targetValue.Split('-');

            string xxxxx = targetParts[0];
            bIsValid &= _zipValidator.Validate(xxxxx, context);
            // The first part must be exactly five characters and begin with a digit, not a sign.
            if (xxxxx.Length != 5 || !char.IsDigit(xxxxx[0])) {
                bIsValid = false;
            }
            if (bIsValid) {
                // Characters 3 and 4 of the first part; "12300" fails.
                string xx = xxxxx.Substring(3, 2);
                if (xx == "00") {
                    bIsValid = false;
                    context.InsertMessage(Resources.IsZipCodeLastTwoZero, target);
                }
            }
            if (bIsValid) {
                if (targetParts.Length == 2) {
                    // Underscores are removed, so a blank "12345-____" counts as having no
                    // extension and passes.
                    string zzzz = targetParts[1].Trim().Replace("_", string.Empty);
                    if (zzzz.Length != 0) {
                        if (zzzz.Length != 4) {
                            bIsValid = false;
                            // Sets the context invalid directly, so the failure also shows to the
                            // caller's later checks.
                            context.IsValid = false;
                        }
                        bIsValid &= _zipValidator.Validate(zzzz, context);
                    }
                }

            }
            if (!bIsValid) {
                context.InsertMessage(Resources.IsZipCodeInvalidZipCode, target);
            }

            return bIsValid;
        }

    }
}
