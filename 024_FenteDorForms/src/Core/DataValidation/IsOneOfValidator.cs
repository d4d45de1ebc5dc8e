/*
 * Passes when the target Equals any parameter value, checked in order until the first match. It
 * fails without adding a message, so a caller such as IsStateValidator supplies one, and an empty
 * parameter list always fails.
 */
using System;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsOneOf")]
    internal class IsOneOfValidator : Validator {

        public IsOneOfValidator() {

        }

        protected override bool DoValidation(object target, ValidationResult context) {
            foreach (ValidatorParameter param in Parameters) {
                if (target.Equals(param.Value)) {
                    return true;
                }
            }
            return false;
        }
    }
}
