/*
 * Serves the REGISTER.ID function: Call admits 2 to 30 arguments and forwards them, and
 * Implementation answers with a not-implemented error paired with a message.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(267)]
    public class RuntimeFunctionRegister_id<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // A single argument, or 31, falls outside the accepted range; the problem is logged on
            // the context and the invalid-value error comes back instead.
            if (numberOfArguments < 2 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function REGISTER.ID");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The message becomes its own text value, is combined with the not-implemented error,
            // and the combination is wrapped again so the caller receives one value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("REGISTER.ID not implemented")));
        }
    }
}
