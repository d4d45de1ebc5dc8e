/*
 * Handles calls to the built-in USERLIST function. Call requires exactly one argument and hands it
 * unresolved to Implementation. Implementation returns an EnhancedValue combining the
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
    [FunctionMetadata((int)BuiltInFunctionEnum.USERLIST)]
    public class RuntimeFunctionUserlist<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // Any count other than 1 is logged and answered with the invalid-value error before
            // the first element is read.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function USERLIST");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Indexing assumes the list holds at least numberOfArguments entries.
            return Implementation(context, arguments[0]);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             TValue Arg)
        {
            // Arg is ignored, and the error value is returned instead of being thrown.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("USERLIST not implemented")));
        }
    }
}
