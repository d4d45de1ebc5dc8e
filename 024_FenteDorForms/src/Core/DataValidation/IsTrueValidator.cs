/*
 * Passes only a boxed bool equal to true. Anything else inserts a message, including the string
 * "true".
 */
namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsTrue")]
    internal class IsTrueValidator : Validator {
        protected override bool DoValidation(object target, ValidationResult context) {
            if (target is bool) {
                if ((bool)target == false) {
                    context.InsertMessage("The value is not true.");
                    return false;
                }
                return true;
            }
            context.InsertMessage("The value {0} is not a boolean value.", target);
            return false;
        }
    }
}
