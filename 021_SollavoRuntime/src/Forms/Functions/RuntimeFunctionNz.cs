/*
 * Handles the NZ call. Call accepts at most one argument and otherwise logs an error and returns
 * an invalid-value result. Implementation ignores its inputs and returns an enhanced value that
 * pairs the runtime's not-implemented error with a text value.
 */
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(446)]
    public class RuntimeFunctionNz<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Zero arguments pass this check, so only a call with more than one argument is
            // rejected.
            if (numberOfArguments > 1)
            {
                context.LogError("wrong number of arguments to function NZ");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("NZ not implemented")));
        }
    }
}
