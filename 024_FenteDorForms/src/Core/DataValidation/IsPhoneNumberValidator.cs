/*
 * Validates a phone number written as NNN-NNN-NNNN under "PHONE" or "IsPhoneNumber". IsString and
 * IsNotOneOf children rule out non-strings and ten repeated-digit numbers. DoValidation then
 * checks the dash layout, the part lengths, the digits, and a first digit other than 0 or 1.
 */
using System;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("PHONE"),
     DataValidator("IsPhoneNumber")]
    internal class IsPhoneNumberValidator : Validator {

        protected override void DoInitialization() {
            // IsNotOneOf compares the whole dashed string, so "5555555555" is not matched there,
            // but it fails the split below.
            AddChild(GetValidator("IsString"));
            ValidatorParameter[] exclParams = {
                new ValidatorParameter("p1",  "000-000-0000"),
                new ValidatorParameter("p2",  "111-111-1111"),
                new ValidatorParameter("p3",  "222-222-2222"),
                new ValidatorParameter("p4",  "333-333-3333"),
                new ValidatorParameter("p5",  "444-444-4444"),
                new ValidatorParameter("p6",  "555-555-5555"),
                new ValidatorParameter("p7",  "666-666-6666"),
                new ValidatorParameter("p8",  "777-777-7777"),
                new ValidatorParameter("p9",  "888-888-8888"),
                new ValidatorParameter("p10", "999-999-9999")
            };
            AddChild(GetValidator("IsNotOneOf", exclParams));
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            // An earlier child failure is returned without another message.
            if (!context.IsValid) return false;

            bool bValidationSuccess = true;
            string targetValue = (string)target;
            string[] targetParts = targetValue.Split('-');

            // "(555) 123-4567" splits into only two parts and fails here with the length message.
            if (targetParts.Length != 3) {
                bValidationSuccess = false;
                context.InsertMessage(Resources.PhoneNumberLengthError);
                return bValidationSuccess;
            }
            string xxx = targetParts[0];
            string yyy = targetParts[1];
            string zzzz = targetParts[2];
            // Each part must have the right length and hold digits only, so "2a3-456-7890" fails.
            if (xxx.Length != 3 || yyy.Length != 3 || zzzz.Length != 4
                || !IsAllDigits(xxx) || !IsAllDigits(yyy) || !IsAllDigits(zzzz)) {
                bValidationSuccess = false;
                context.InsertMessage(Resources.PhoneNumberLengthError);
            }
            if (bValidationSuccess) {
                // "123-456-7890" fails because its first digit is 1, while "223-456-7890" passes.
                if (xxx.Substring(0,1) == "0" || xxx.Substring(0,1) == "1") {
                    bValidationSuccess = false;
                    context.InsertMessage(Resources.IsPhoneNumberValidatorInvalidFirstDigit, target);
                }
            }

            return bValidationSuccess;
        }

        /// <summary>
        /// Accepts only ASCII '0'–'9', unlike char.IsDigit, which also accepts other Unicode
        /// digits. An empty string returns true, but the length checks above run first.
        /// </summary>
        private static bool IsAllDigits(string value) {
            foreach (char c in value) {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }
    }
}
