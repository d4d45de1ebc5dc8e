/*
 * Validates that the target is a string instance; any other type, null included, fails and records
 * a message naming the target.
 */
#region Using...


#endregion

namespace FenteDor.Forms.Core.DataValidation
{
    [DataValidator("IsString")]
    internal class IsStringValidator : Validator
    {
        public IsStringValidator()
        { }

        protected override bool DoValidation(object target, ValidationResult context)
        {
            bool isString = target is string;

            if (!isString)
                context.InsertMessage("{0} is not represented as a string.", target);

            return isString;
        }
    }
}
