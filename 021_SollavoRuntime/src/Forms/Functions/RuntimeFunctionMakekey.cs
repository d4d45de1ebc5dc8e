/*
 * Handles the MAKEKEY function: Call caps the argument count at two and forwards the rest to
 * Implementation, which returns a not-implemented error with a message.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(537)]
    public class RuntimeFunctionMakekey<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Only an upper bound is checked, so 0, 1 or 2 arguments all reach Implementation,
            // while 3 or more are logged and rejected with the invalid-value error.
            if (numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function MAKEKEY");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The reply pairs the not-implemented error with a text value through
            // EnhancedValue.Create and wraps that pair for the caller.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("MAKEKEY not implemented")));
        }
    }
}
