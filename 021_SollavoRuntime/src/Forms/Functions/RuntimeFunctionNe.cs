/*
 * Returns the first argument unless it is an error. In that case it returns the second argument,
 * or the empty value when there is only one argument. Call accepts one or two arguments, and
 * Implementation makes the choice.
 */
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(473)]
    public class RuntimeFunctionNe<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function NE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The first argument is tested as passed, without being resolved or converted, and
            // whichever value is chosen is returned unchanged.
            if (RuntimeValueProxy<TValue>.Proxy.IsError(arguments[0]))
            {
                if (numberOfArguments > 1)
                    return arguments[1];
                return ValueProxy<TValue>.EmptyValue;
            }
            return arguments[0];
        }
    }
}
