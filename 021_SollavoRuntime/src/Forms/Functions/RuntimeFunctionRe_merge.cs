/*
 * Accepts RE_MERGE calls with three or four arguments and forwards the raw list. Implementation
 * does not read the arguments and yields an enhanced value combining a runtime error with a fixed
 * message string.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(397)]
    public class RuntimeFunctionRe_merge<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The permitted range differs from the other RE_ functions, which take 2 to 3
            // arguments. Here 3 or 4 pass, and anything else logs an error and returns the
            // invalid-value error.
            if (numberOfArguments < 3 || numberOfArguments > 4)
            {
                context.LogError("wrong number of arguments to function RE_MERGE");
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, numberOfArguments, arguments));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("RE_MERGE not implemented")))));
        }
    }
}
