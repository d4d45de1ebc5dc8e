namespace Sollavo.Runtime.Calculation.Validation
{
    public class ValidationRuleProvider : IValidationRuleProvider
    {
        /// <summary>
        /// The provider with no rules.
        /// </summary>
        public static readonly ValidationRuleProvider Empty = new ValidationRuleProvider();
    }
}
