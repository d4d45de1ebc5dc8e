/*
 * Accepts strings made only of ASCII letters and digits, under the name "IsAlphaNumeric" or
 * "address", with an IsString child added at initialization.
 */
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsAlphaNumeric"), DataValidator("address")]
    internal class IsAlphaNumericValidator : RegexValidator {
        public IsAlphaNumericValidator() : base("^[A-Za-z0-9]*$") { }

        protected override void DoInitialization() {
            AddChild(GetValidator("IsString"));
        }

        /// <summary>
        /// Unlike IsAlphaValidator, this does not check context.IsValid first. The pattern's * also
        /// lets the empty string pass.
        /// </summary>
        protected override bool DoValidation(object target, ValidationResult context) {
            bool bValidationSuccess = base.DoValidation(target, context);
            if (!bValidationSuccess) {
                context.InsertMessage(Resources.IsAlphaNumericValidatorNotAlphaNumeric, target);
                return false;
            }
            return true;
        }
    }
}
