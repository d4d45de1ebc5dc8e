/*
 * Handles the VSORT function. Call accepts between 1 and 30 arguments and passes the list on
 * unconverted. Implementation returns an enhanced value that pairs the not-implemented error with
 * a message text.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(366)]
    public class RuntimeFunctionVsort<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // Both zero arguments and more than 30 arguments give the invalid-value error.
            if( numberOfArguments < 1 || numberOfArguments > 30 )
            {
                context.LogError("wrong number of arguments to function VSORT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The error and its message are combined into one EnhancedValue and wrapped as a
            // single TValue.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("VSORT not implemented")));
        }
    }
}
