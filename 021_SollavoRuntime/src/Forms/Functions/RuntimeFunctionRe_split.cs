/*
 * Validates RE_SPLIT calls for two or three arguments and forwards the context, count and raw
 * list. Implementation reads none of them and returns an enhanced value built from a runtime error
 * and a fixed message string.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(398)]
    public class RuntimeFunctionRe_split<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Inclusive bounds: 2 and 3 are accepted, and other counts log an error and produce
            // the invalid-value error.
            if (numberOfArguments < 2 || numberOfArguments > 3)
            {
                context.LogError("wrong number of arguments to function RE_SPLIT");
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, numberOfArguments, arguments));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("RE_SPLIT not implemented")))));
        }
    }
}
