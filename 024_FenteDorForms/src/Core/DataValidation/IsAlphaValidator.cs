/*
 * Accepts strings of ASCII letters only, under "IsAlpha", "name" or "city", with an IsString
 * child; "O'Neil" and "New York" fail because of the apostrophe and the space.
 */
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsAlpha"),
    DataValidator("name"),
    DataValidator("city")]
    internal class IsAlphaValidator : RegexValidator {
        public IsAlphaValidator() : base("^[A-Za-z]*$") { }

        protected override void DoInitialization() {
            AddChild(GetValidator("IsString"));
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            // An earlier failure is returned as is, without adding a message of its own.
            if (!context.IsValid)
                return false;

            string input = (string)target;
            // Empty input passes here without running the regex.
            if (input.Length == 0) {
                return true;
            }

            bool bValidationSuccess = base.DoValidation(target, context);
            if (!bValidationSuccess) {
                context.InsertMessage(Resources.IsAlphaValidatorNonAlphabeticCharacters, target);
                return false;
            }
            return true;
        }
    }
}
