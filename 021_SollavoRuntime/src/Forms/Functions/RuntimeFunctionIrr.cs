/*
 * Serves the IRR function: Call accepts one or two arguments and passes them on, and
 * Implementation answers with a not-implemented error that carries a message.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(62)]
    public class RuntimeFunctionIrr<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // A call with no arguments or with three is logged on the context and gets the
            // invalid-value error instead of reaching Implementation.
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function IRR");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Builds a text value from the message, pairs it with the not-implemented error
            // through EnhancedValue.Create and wraps the result once more.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("IRR not implemented")));
        }
    }
}
