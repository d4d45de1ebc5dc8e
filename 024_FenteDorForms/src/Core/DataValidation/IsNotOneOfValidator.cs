/*
 * Fails when the target equals any parameter value, and inserts a message that lists the whole
 * excluded set. Passes otherwise, including when there are no parameters.
 */
using System;
using System.Text;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsNotOneOf")]
    internal class IsNotOneOfValidator : Validator {

        public IsNotOneOfValidator() { }

        /// <summary>
        /// With the IsEINValidator parameters this yields "\t00-0000000,\n\t99-9999999". An entry's
        /// ErrorMessage is shown when it is non-empty; otherwise its value is shown.
        /// </summary>
        private string OneOfSetToString() {
            StringBuilder setString = new StringBuilder(50);

            foreach (ValidatorParameter p in Parameters) {
                if (setString.Length != 0) {
                    setString.Append(",\n");
                }
                string param = p.ErrorMessage.Length > 0 ?
                    p.ErrorMessage :
                    Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                setString.Append(String.Format(CultureInfo.InvariantCulture, "\t{0}", param));
            }
            return setString.ToString();
        }

        protected override bool DoValidation(object target, ValidationResult context) {
            object obj = target;
            foreach (ValidatorParameter param in Parameters) {
                // object.Equals depends on type: the string "000000000" never equals the int 0.
                // The first match stops the loop.
                if (obj.Equals(param.Value)) {
                    context.InsertMessage(Resources.IsNotOneOfValidatorMatchFound, obj, OneOfSetToString());
                    return false;
                }
            }
            return true;
        }
    }
}
