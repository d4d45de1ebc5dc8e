/*
 * Handles calls to the built-in Intersect operator. Call requires exactly two arguments and passes
 * them as Left and Right to Implementation. Implementation returns an EnhancedValue pairing the
 * runtime's not-implemented error with a message string.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.Intersect)]
    public class RuntimeFunctionIntersect<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // Any count other than 2 is logged and answered with the invalid-value error before
            // the list is indexed.
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function Intersect");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Indexing relies on arguments holding at least two entries, and the values are passed
            // on unresolved.
            return Implementation(context, arguments[0], arguments[1]);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             TValue Left,
             TValue Right)
        {
            // Left and Right are not read, and the error comes back as a value rather than being
            // thrown.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("Intersect not implemented")));
        }
    }
}
