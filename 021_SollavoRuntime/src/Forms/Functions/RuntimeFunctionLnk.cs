/*
 * LNK accepts one or two arguments. For any accepted count it returns a not-implemented error
 * value with a message, and it never reads the arguments.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(354)]
    public class RuntimeFunctionLnk<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Zero arguments, or more than two, log an error and give the invalid-value error
            // instead.
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function LNK");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Wraps an enhanced value that pairs the not-implemented error with a text message.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue(
                    "LNK not implemented")));
        }
    }
}
