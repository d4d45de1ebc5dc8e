/*
 * Supplies the shared checks for the nine-digit identifier validators: IsString, HasLength(9) and
 * IsInteger children, an inclusive range helper, and dash removal before validation.
 * IsEINValidator keeps these children by calling this initialization, while the ATIN, ITIN and SSN
 * validators override it without doing so.
 */
using System;

namespace FenteDor.Forms.Core.DataValidation {
    internal abstract class IsTINValidator : Validator {

        protected IsTINValidator() { }

        protected override void DoInitialization() {
            AddChild(ValidatorFactory.GetValidator("IsString"));
            ValidatorParameter[] lengthParam = {
                new ValidatorParameter("p1", 9)
            };
            AddChild(ValidatorFactory.GetValidator("HasLength", lengthParam));
            AddChild(ValidatorFactory.GetValidator("IsInteger"));
        }

        /// <summary>
        /// Both bounds are inclusive. Taking long lets nine-digit values and wider bounds compare
        /// without overflow.
        /// </summary>
        protected static bool IsInRange(long intValue, long lowerBound, long upperBound) {
            return intValue >= lowerBound && intValue <= upperBound;
        }

        /// <summary>
        /// "12-3456789" becomes "123456789", the nine-character form the HasLength child is built
        /// to require. A non-string target makes the cast throw.
        /// </summary>
        protected override object PreProcessTarget(object target) {
            string targetValue = (string)target;
            return targetValue.Replace("-", String.Empty);
        }
    }
}
