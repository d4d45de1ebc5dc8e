/*
 * Handles calls to the built-in VALIDATE function. Call accepts one or two arguments and otherwise
 * forwards the count and the raw list to Implementation. Implementation returns an EnhancedValue
 * that pairs the not-implemented error with a message string.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.VALIDATE)]
    public class RuntimeFunctionValidate<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // The range is inclusive: 1 or 2 arguments pass, while 0 or 3 are logged and rejected
            // with the invalid-value error.
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function VALIDATE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Passing the count lets Implementation distinguish one argument from two without
            // consulting the list length.
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // Neither input is read, and the error comes back as a value rather than an exception.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("VALIDATE not implemented")));
        }
    }
}
