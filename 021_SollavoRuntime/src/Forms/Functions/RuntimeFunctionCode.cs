/*
 * Requires exactly one argument for CODE and forwards it unconverted to Implementation.
 * Implementation disregards the text and returns an enhanced value combining a runtime error with
 * a fixed message string.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(121)]
    public class RuntimeFunctionCode<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Returning here before indexing arguments[0] keeps a call with no arguments from
            // reading past the list.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function CODE");
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, arguments[0]));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue text)
        {
            return ((RuntimeValueProxy<TValue>.Proxy.CreateValue
                    (EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("CODE not implemented")))));
        }
    }
}
