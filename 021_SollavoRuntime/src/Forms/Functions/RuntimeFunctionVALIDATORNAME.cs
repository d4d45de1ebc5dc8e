/*
 * Handles calls to the built-in VALIDATORNAME function. Call requires exactly one argument and
 * passes it unresolved as numFormat to Implementation. Implementation returns an EnhancedValue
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
    [FunctionMetadata((int)BuiltInFunctionEnum.VALIDATORNAME)]
    public class RuntimeFunctionValidatorname<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // Any count other than 1 is logged and answered with the invalid-value error before
            // the list is indexed.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function VALIDATORNAME");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Indexing relies on arguments holding at least one entry.
            return Implementation(context, arguments[0]);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             TValue numFormat)
        {
            // numFormat is not read, and the error is returned as a value instead of being thrown.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("VALIDATORNAME not implemented")));
        }
    }
}
