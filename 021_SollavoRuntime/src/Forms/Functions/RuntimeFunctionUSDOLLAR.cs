/*
 * Handles calls to the built-in USDOLLAR function. Call accepts one or two arguments and otherwise
 * forwards the count and the raw list to Implementation. Implementation returns an EnhancedValue
 * combining the not-implemented error with a message string.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.USDOLLAR)]
    public class RuntimeFunctionUsdollar<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // A call with 0 arguments, or with 3 or more, is logged and rejected with the
            // invalid-value error. Nothing is resolved beforehand.
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function USDOLLAR");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // The count travels with the list so that Implementation can tell whether the optional
            // second argument was given.
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // The arguments are not inspected, and the error is returned as a value instead of
            // being thrown.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("USDOLLAR not implemented")));
        }
    }
}
