/*
 * Serves the COLUMNWIDTH function: Call checks that one or two arguments were given and hands them
 * to Implementation, whose reply is a not-implemented error paired with a message.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(453)]
    public class RuntimeFunctionColumnwidth<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // A call with no arguments or with three fails this check, is logged on the context
            // and gets the invalid-value error instead of reaching Implementation.
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function COLUMNWIDTH");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The not-implemented error and a text value built from the message are joined by
            // EnhancedValue.Create, and Proxy.CreateValue wraps the pair as one runtime value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("COLUMNWIDTH not implemented")));
        }
    }
}
