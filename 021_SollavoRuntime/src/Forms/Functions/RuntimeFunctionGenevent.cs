/*
 * Serves the GENEVENT function: Call admits two to five arguments, after which Implementation
 * replies with a not-implemented error that carries a message.
 */
using Sollavo.Core.Values.Proxy;
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(363)]
    public class RuntimeFunctionGenevent<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // A single argument, or six, fails this range check; the problem is logged on the
            // context and the invalid-value error comes back at once.
            if (numberOfArguments < 2 || numberOfArguments > 5)
            {
                context.LogError("wrong number of arguments to function GENEVENT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Returns the not-implemented error combined with a text value naming the function,
            // wrapped by Proxy.CreateValue as one value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, RuntimeValueProxy<TValue>.Proxy.CreateValue("GENEVENT not implemented")));
        }
    }
}
