/*
 * Checks a nine-digit value through inherited and added children, then tests its two-digit prefix
 * against excluded integer ranges. The children added at initialization run through the base
 * machinery, while the range check is held in a field and called directly from DoValidation.
 */
using System;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsEIN")]
    internal class IsEINValidator : IsTINValidator {
        private Validator _excludedRanges;

        protected override void DoInitialization() {
            // Adds the IsString, HasLength(9) and IsInteger children from IsTINValidator.
            base.DoInitialization();
            ValidatorParameter[] exclParams = {
                new ValidatorParameter("p1",  "000000000", "00-0000000"),
                new ValidatorParameter("p2",  "999999999", "99-9999999")
            };
            // Each rejected value is a dash-free string, and its dashed third argument is what
            // IsNotOneOf lists in its message.
            AddChild(GetValidator("IsNotOneOf", exclParams));
            ValidatorParameter[] ranges = {
                new ValidatorParameter("r1", 0, 0),
                new ValidatorParameter("r2", 7, 9),
                new ValidatorParameter("r3", 17, 19),
                new ValidatorParameter("r4", 28, 29),
                new ValidatorParameter("r5", 49, 49),
                new ValidatorParameter("r6", 78, 79),
                new ValidatorParameter("r7", 89, 89)
            };
            // Kept as a field rather than a child, so it runs only when DoValidation calls it.
            _excludedRanges = GetValidator("IsNotInIntegerRange", ranges);
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            string targetValue = (string)target;
            // For "123456789" the prefix is "12" and 12 goes to IsNotInIntegerRange. A target
            // shorter than two characters is converted whole, and a non-numeric prefix makes
            // Convert.ToInt32 throw FormatException.
            if (targetValue.Length >= 2) {
                targetValue = targetValue.Substring(0, 2);
            }
            bool bValidationSuccess = _excludedRanges.Validate(Convert.ToInt32(targetValue, CultureInfo.CurrentCulture), context);

            // On failure, both this message and the one below are inserted.
            if (!bValidationSuccess) {
                context.InsertMessage(Resources.IsEINValidatorNotInEINRanges, target);
            }

            if (!bValidationSuccess) {
                context.InsertMessage(Resources.IsEINValidatorInvalidEIN, target);
            }

            return bValidationSuccess;
        }
    }
}
