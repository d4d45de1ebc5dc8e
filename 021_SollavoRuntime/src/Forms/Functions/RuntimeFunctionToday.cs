/*
 * Serves the TODAY function: Call accepts no arguments at all, and Implementation, given only the
 * context, answers with a not-implemented error paired with a message.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(221)]
    public class RuntimeFunctionToday<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Any argument count other than zero is logged and answered with the invalid-value
            // error, so Implementation is only ever called without arguments.
            if (numberOfArguments != 0)
            {
                context.LogError("wrong number of arguments to function TODAY");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context)
        {
            // Builds the reply by pairing the not-implemented error with a text value and wrapping
            // the pair as one runtime value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("TODAY not implemented")));
        }
    }
}
