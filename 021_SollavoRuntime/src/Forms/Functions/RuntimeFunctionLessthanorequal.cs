/*
 * Compares two numbers with less-than-or-equal. Call checks for exactly two arguments and resolves
 * both to doubles. It returns a boolean value, or the invalid-value error on a count or conversion
 * failure.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(1008)]
    public class RuntimeFunctionLessthanorequal<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            bool gotError = false;

            if( numberOfArguments != 2 )
            {
                context.LogError("wrong number of arguments to function LessThanOrEqual");
                // The flag is set here instead of returning at once, so the present arguments are
                // still resolved before the single error return.
                gotError = true;
            }

            // The count guards keep the indexes inside the list. When the count is wrong, the 0
            // defaults are never compared.
            double argLeft = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref gotError) : 0;
            double argRight = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref gotError) : 0;
            if( gotError )
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            bool result = this.Implementation(argLeft, argRight);
            return context.CreateValue(result);
        }

        public bool Implementation(double argLeft, double argRight)
        {
            // Unlike LessThan, equal values pass: 3 <= 3 is true. A NaN on either side still gives
            // false.
            return argLeft <= argRight;
        }
    }
}
