/*
 * Implements the parenthesis operator as a one-argument function that returns its argument
 * unchanged. Grouping therefore adds no conversion or evaluation of its own.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(1028)]
    public class RuntimeFunctionParen<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Any count other than one logs an error and returns the invalid-value error.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function Paren");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, arguments[0]);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Arg)
        {
            return Arg;
        }
    }
}
