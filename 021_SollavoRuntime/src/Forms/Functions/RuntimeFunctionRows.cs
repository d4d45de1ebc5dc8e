/*
 * Requires exactly one argument for ROWS and passes it unconverted as the range to Implementation.
 * Implementation does not use the range and returns an enhanced value that joins a runtime error
 * to a fixed message string.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(76)]
    public class RuntimeFunctionRows<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // This check guards the arguments[0] read below, so a call with zero arguments returns
            // the invalid-value error instead of indexing an empty list.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ROWS");
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, arguments[0]));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue range)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ROWS not implemented")))));
        }
    }
}
