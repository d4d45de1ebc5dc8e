/*
 * Checks that a CELL call has one or two arguments, then forwards the context, count and
 * unconverted argument list. Implementation ignores them and builds an enhanced value from a
 * runtime error and a fixed message string.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(125)]
    public class RuntimeFunctionCell<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Zero arguments or three or more are rejected here with a logged error. No argument
            // is resolved in that case.
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function CELL");
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, numberOfArguments, arguments));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("CELL not implemented")))));
        }
    }
}
