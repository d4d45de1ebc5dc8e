/*
 * Accepts one or two arguments and, for any such call, returns the not-implemented error value
 * paired with a message text, without reading the arguments. A count outside one to two logs an
 * error and returns the invalid-value error.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.CalculationModel;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(532)]
    public class RuntimeFunctionSb<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function SB");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // EnhancedValue.Create combines the not-implemented error with a text value holding
            // the message, and the proxy wraps that combination as one value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue
                (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("SB not implemented")));
        }
            
    }
}
