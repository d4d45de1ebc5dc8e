/*
 * Handles HIDECOL: Call insists on exactly one argument and passes only that first value to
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

    [FunctionMetadata(349)]
    public class RuntimeFunctionHidecol<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The count must be exactly 1, so arguments[0] is read further down only once the
            // count says the list holds one argument.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function HIDECOL");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0]);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Arg)
        {
            // Pairs the not-implemented error with a text value made from the message and wraps
            // the pair for the caller.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("HIDECOL not implemented")));
        }
    }
}
