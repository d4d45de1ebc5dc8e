/*
 * Handles TIMEVALUE: Call requires exactly one argument and passes only that value, as text, to
 * Implementation, which replies with a not-implemented error and a message.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(141)]
    public class RuntimeFunctionTimevalue<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Zero or two arguments are logged and answered with the invalid-value error; only a
            // count of 1 lets arguments[0] be read below.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function TIMEVALUE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0]);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue text)
        {
            // The result joins the not-implemented error with a text value made from the message
            // and wraps that pair for return.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("TIMEVALUE not implemented")));
        }
    }
}
