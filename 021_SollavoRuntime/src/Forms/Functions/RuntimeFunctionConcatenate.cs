/*
 * Registers CONCATENATE under its function ID and only checks arity. Call accepts 2 to 30
 * arguments and otherwise logs an error and returns the invalid-value error. Implementation
 * ignores its inputs and returns an enhanced value that pairs the not-implemented error with a
 * message text.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Descriptors;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)RuntimeFunctionID.CONCATENATE)]
    public class RuntimeFunctionConcatenate<TValue>:IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Counts of 0, 1, or 31 and above are rejected here, before Implementation is reached.
            if (numberOfArguments < 2 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function CONCATENATE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, numberOfArguments, arguments);

        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            IList<TValue> arguments)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("CONCATENATE not implemented")));
        }
    }

}
