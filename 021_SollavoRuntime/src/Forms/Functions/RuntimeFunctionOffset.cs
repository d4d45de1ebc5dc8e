/*
 * Accepts OFFSET calls with three to five arguments and forwards them unresolved. Implementation
 * disregards the context, count and list, and returns an enhanced value that pairs a runtime error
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
    [FunctionMetadata(78)]
    public class RuntimeFunctionOffset<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Both ends are inclusive, so 3, 4 and 5 arguments pass; 2 or 6 log an error and
            // return the invalid-value error.
            if (numberOfArguments < 3 || numberOfArguments > 5)
            {
                context.LogError("wrong number of arguments to function OFFSET");
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, numberOfArguments, arguments));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("OFFSET not implemented")))));
        }
    }
}
