using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// Input validation services whose validators come from a factory function, called anew for
    /// each cell.
    /// </summary>
    public class InputValidationServicesViaFuncFactory : IInputValidationServices
    {
        private readonly System.Func<ICellBase, IInputValidator> _factory;

        public InputValidationServicesViaFuncFactory(System.Func<ICellBase, IInputValidator> factory)
        {
            _factory = factory;
        }

        public IInputValidator GetInputValidator(ICellBase cell)
        {
            return _factory(cell);
        }
    }
}
