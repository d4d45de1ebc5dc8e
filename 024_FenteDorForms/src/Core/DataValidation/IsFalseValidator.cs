/*
 * Passes only a boxed bool equal to false. Anything else inserts a message, including the string
 * "false".
 */
namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsFalse")]
    internal class IsFalseValidator : Validator {
        protected override bool DoValidation(object target, ValidationResult context) {
            if (target is bool) {
                if ((bool)target == true) {
                    context.InsertMessage("The value is not false");
                    return false;
                }
                return true;
            }
            context.InsertMessage("The value {0} is not a boolean value.", target);
            return false;
        }
    }
}
