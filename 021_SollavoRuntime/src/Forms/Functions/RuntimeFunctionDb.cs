/*
 * Handles the DB function: Call admits four or five arguments and passes them on to
 * Implementation, which returns a not-implemented error carrying an explanatory text.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(247)]
    public class RuntimeFunctionDb<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // With 3 or 6 arguments the range check fails, the problem is logged, and the
            // invalid-value error is returned before Implementation runs.
            if (numberOfArguments < 4 || numberOfArguments > 5)
            {
                context.LogError("wrong number of arguments to function DB");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Builds the reply from the not-implemented error plus the message text, so a caller
            // can tell this outcome apart from a bad argument count.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("DB not implemented")));
        }
    }
}
