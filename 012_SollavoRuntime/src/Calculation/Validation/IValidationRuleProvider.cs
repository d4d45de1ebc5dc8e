namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// The validation rules a formset view offers (ValidationRuleProvider.Empty when it offers none).
    /// </summary>
    public interface IValidationRuleProvider
    {
    }
}
