/*
 * Validates a nine-digit value under "ssnum" or "IsSSN". It adds an IsNotOneOf child for ten
 * repeated-digit values and an IsInIntegerRange child for four ranges, and does not call the base
 * initialization, so the IsString, HasLength and IsInteger children of IsTINValidator are not
 * added. DoValidation then checks that context.Value has nine characters once dashes are removed.
 */
using System;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("ssnum"),
     DataValidator("IsSSN")]
    internal class IsSSNValidator : IsTINValidator {
        protected override void DoInitialization() {
            // Values are dash-free strings. The dashed third argument is only the display text for
            // IsNotOneOf's message.
            ValidatorParameter[] exclParams = {
                new ValidatorParameter("p1",  "000000000", "000-00-0000"),
                new ValidatorParameter("p2",  "111111111", "111-11-1111"),
                new ValidatorParameter("p3",  "222222222", "222-22-2222"),
                new ValidatorParameter("p4",  "333333333", "333-33-3333"),
                new ValidatorParameter("p5",  "444444444", "444-44-4444"),
                new ValidatorParameter("p6",  "555555555", "555-55-5555"),
                new ValidatorParameter("p7",  "666666666", "666-66-6666"),
                new ValidatorParameter("p8",  "777777777", "777-77-7777"),
                new ValidatorParameter("p9",  "888888888", "888-88-8888"),
                new ValidatorParameter("p10", "999999999", "999-99-9999")
            };
            AddChild(ValidatorFactory.GetValidator("IsNotOneOf", exclParams));
            // C# has no octal literals, so 001010001 is 1010001. Values between the ranges, such
            // as 700000000–700010000 or 734000000–750010000, and anything above 899999999, fall
            // outside every range.
            ValidatorParameter[] rangeParams = {
                new ValidatorParameter("r1", 001010001, 699999999, "001-01-0001 to 699-99-9999"),
                new ValidatorParameter("r2", 700010001, 733999999, "700-01-0001 to 733-99-9999"),
                new ValidatorParameter("r3", 750010001, 763999999, "750-01-0001 to 763-99-9999"),
                new ValidatorParameter("r4", 764010001, 899999999, "764-01-0001 to 899-99-9999")
            };
            AddChild(ValidatorFactory.GetValidator("IsInIntegerRange", rangeParams));
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            if (context.IsValid) {
                string strValue = (string)context.Value;
                strValue = strValue.Replace("-", String.Empty);
                // "123-45-6789" becomes "123456789", length 9, and passes this check. The message
                // below reports context.Value, not target.
                if (strValue.Length != 9) {
                    context.IsValid = false;
                }
            }

            if (!context.IsValid) {
                context.InsertMessage(Resources.IsSSNValidatorNotAValidSSN, context.Value);
            }

            return context.IsValid;
        }

    }
}
