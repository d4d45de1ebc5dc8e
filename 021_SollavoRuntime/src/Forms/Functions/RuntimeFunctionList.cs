/*
 * Builds a list value for the List function: Call rejects more than 100 arguments, and
 * Implementation turns the argument list into one value through CreateValueFromList.
 */
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(1018)]
    public class RuntimeFunctionList<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Only an upper bound is checked, so a call with no arguments passes; 101 is the first
            // count that is logged and answered with the invalid-value error.
            if (numberOfArguments > 100)
            {
                context.LogError("wrong number of arguments to function List");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The list is given to CreateValueFromList as passed in; the count matters only for
            // the check in Call.
            return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(arguments);
        }
    }
}
