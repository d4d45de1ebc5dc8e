/*
 * Handles ACTIVEWB calls, which take zero or one argument. Call turns a wrong count or a failed
 * boolean conversion into the invalid-value error. Otherwise Implementation ignores the context
 * and the flag and returns an enhanced value that pairs a runtime error with a fixed message
 * string.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(494)]
    public class RuntimeFunctionActivewb<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            bool unknown = false;
            // A wrong count only sets the flag and does not return here, so with two or more
            // arguments the first one is still resolved before the error is returned.
            if (numberOfArguments > 1)
            {
                context.LogError("wrong number of arguments to function ACTIVEWB");
                unknown = true;
            }

            // With no arguments the flag defaults to false and no conversion runs;
            // ResolveAndConvertToBool gets the flag by ref and may set it.
            var argUnknown = ((numberOfArguments > 0) ? context.ResolveAndConvertToBool(arguments[0], ref unknown) : default(bool));

            if (unknown)
            {
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, argUnknown));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, bool argUnknown)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ACTIVEWB not implemented")))));
        }
    }
}
