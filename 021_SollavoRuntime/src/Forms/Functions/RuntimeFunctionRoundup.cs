/*
 * Handles the ROUNDUP function. Call requires exactly two arguments, a number and a digit count,
 * and passes them on unconverted. Implementation returns an enhanced value that pairs the
 * not-implemented error with a message text.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(212)]
    public class RuntimeFunctionRoundup<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            if( numberOfArguments != 2 )
            {
                context.LogError("wrong number of arguments to function ROUNDUP");
                // A wrong count returns at once, after the message is logged.
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return this.Implementation(context, arguments[0], arguments[1]);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number, TValue numberOfDigits)
        {
            // The error and its message are combined into one EnhancedValue and wrapped as a
            // single TValue.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ROUNDUP not implemented")));
        }
    }
}
