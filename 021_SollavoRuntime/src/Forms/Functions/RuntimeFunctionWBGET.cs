/*
 * Handles calls to the built-in WBGET function. Call accepts two to thirty arguments and otherwise
 * forwards the count and the raw list to Implementation. Implementation returns an EnhancedValue
 * that combines the not-implemented error with a message string.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.BuiltIn;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)BuiltInFunctionEnum.WBGET)]
    public class RuntimeFunctionWbget<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // The lower bound is 2, not 1, so a single argument is rejected. With 31 arguments the
            // call also fails with the invalid-value error after logging.
            if (numberOfArguments < 2 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function WBGET");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Passing the count lets Implementation tell how many of the optional trailing
            // arguments are present.
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // None of the arguments are read, and the error comes back as a value rather than an
            // exception.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("WBGET not implemented")));
        }
    }
}
