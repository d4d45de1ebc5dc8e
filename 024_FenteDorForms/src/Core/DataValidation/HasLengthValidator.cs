/*
 * Passes only when the string's length equals the integer in the first parameter. For example,
 * "abcd" checked against 3 fails and inserts a message with "abcd", its length 4, and 3.
 */
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("HasLength")]
    internal class HasLengthValidator : Validator {
        protected override bool DoValidation(object target, ValidationResult context) {
            // The base result is replaced by the length comparison below, so only that comparison
            // decides the outcome.
            bool bSuccess = base.DoValidation(target, context);

            string targetValue = (string)target;
            int LengthFromParameter = Parameters[0].GetValue<int>();

            bSuccess = (targetValue.Length == LengthFromParameter);
            if (!bSuccess) {
                context.InsertMessage(Resources.HasLengthValidatorNotExpectedLength, targetValue, targetValue.Length, LengthFromParameter);
            }
            return bSuccess;
        }

    }
}
