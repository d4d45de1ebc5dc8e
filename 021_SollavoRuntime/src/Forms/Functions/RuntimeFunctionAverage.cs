/*
 * Checks that an AVERAGE call has 1 to 30 arguments and passes the raw argument list on.
 * Implementation ignores the arguments and returns an enhanced value that pairs a runtime error
 * with a fixed message string.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(5)]
    public class RuntimeFunctionAverage<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Both bounds are inclusive. With 0 or 31 arguments an error is logged and the
            // invalid-value error is returned before Implementation runs.
            if (numberOfArguments < 1 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function AVERAGE");
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, numberOfArguments, arguments));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("AVERAGE not implemented")))));
        }
    }
}
