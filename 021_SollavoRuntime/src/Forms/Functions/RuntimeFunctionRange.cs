/*
 * Handles the Range function. Call requires exactly two arguments and passes them on as raw
 * values. Implementation returns an enhanced value that pairs the not-implemented error with a
 * message text.
 */
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(1014)]
    public class RuntimeFunctionRange<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            if( numberOfArguments != 2 )
            {
                context.LogError("wrong number of arguments to function Range");
                // A wrong count returns at once, after the message is logged.
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // Unlike Percent and Power, the arguments are not resolved to numbers first, so no
            // conversion error can arise here.
            return this.Implementation(context, arguments[0], arguments[1]);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Left, TValue Right)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("Range not implemented")));
        }
    }
}
