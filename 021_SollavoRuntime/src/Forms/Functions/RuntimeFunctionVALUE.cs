/*
 * Handles calls to the built-in VALUE function. Call requires exactly one argument and hands it
 * unresolved as text to Implementation. Implementation returns an EnhancedValue that pairs the
 * not-implemented error with a message string.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.VALUE)]
    public class RuntimeFunctionValue<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // Both 0 arguments and 2 or more are logged and return the invalid-value error before
            // the list is read.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function VALUE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // The argument is not converted to a string here, so text may still be a reference.
            return Implementation(context, arguments[0]);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             TValue text)
        {
            // text is ignored, and the error travels back as an ordinary value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("VALUE not implemented")));
        }
    }
}
