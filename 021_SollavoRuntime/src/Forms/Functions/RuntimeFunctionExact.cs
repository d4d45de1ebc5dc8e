/*
 * Registers EXACT, which converts its two arguments to text before returning a not-implemented
 * error. A wrong argument count does not return at once. Instead it sets errorprocessing, whatever
 * arguments are present are still resolved, and a single later check returns the invalid-value
 * error.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Descriptors;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)RuntimeFunctionID.EXACT)]
    public class RuntimeFunctionExact<TValue>:IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var errorprocessing = false;
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function EXACT");
                errorprocessing = true;
            }

            // The count guards keep indexing in range when fewer than two arguments are passed.
            // errorprocessing is passed by ref so that the conversion can also flag an error;
            // extra arguments beyond the second are never resolved.
            var argexpression1 = numberOfArguments > 0 ? context.ResolveAndConvertToString(arguments[0],ref errorprocessing) : null;
			var argexpression2 = numberOfArguments > 1 ? context.ResolveAndConvertToString(arguments[1],ref errorprocessing) : null;

            // This one check covers both a bad argument count and any error flagged during
            // conversion.
            if (errorprocessing)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, argexpression1, argexpression2);

        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context,
            string argexpression1,
            string argexpression2)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("EXACT not implemented")));
        }
    }

}
