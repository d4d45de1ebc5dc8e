/*
 * Handles ASC calls. Call requires exactly one argument, converts it to a string, and returns that
 * string unchanged as a new value through context.CreateValue.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(214)]
    public class RuntimeFunctionAsc<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            bool unknown = false;
            // With zero arguments nothing is converted and argtext stays null, but the flag is
            // already set, so the null never reaches Implementation.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ASC");
                unknown = true;
            }

            var argtext = ((numberOfArguments > 0) ? context.ResolveAndConvertToString(arguments[0], ref unknown) : null);

            if (unknown)
            {
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            var result = Implementation(argtext);
            return (context.CreateValue(result));
        }

        /// <summary>
        /// Identity mapping: "abc" comes back as "abc".
        /// </summary>
        public string Implementation(string argtext)
        {
            return argtext;
        }
    }
}
