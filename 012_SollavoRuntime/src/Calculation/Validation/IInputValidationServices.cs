using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// Gives the validator for what is typed into a cell.
    /// </summary>
    public interface IInputValidationServices
    {
        IInputValidator GetInputValidator(ICellBase cell);
    }
}
