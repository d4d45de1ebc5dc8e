/*
 * Compares two numbers with less-than. Call checks that there are exactly two arguments and
 * resolves both to doubles through the context. It returns a boolean value, or the invalid-value
 * error if anything fails.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(1007)]
    public class RuntimeFunctionLessthan<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            bool gotError = false;

            if( numberOfArguments != 2 )
            {
                context.LogError("wrong number of arguments to function LessThan");
                // A wrong count only sets the flag, so any arguments that are present are still
                // resolved before the single error return.
                gotError = true;
            }

            // The count guards stop indexing past the list when fewer than two arguments arrive. A
            // missing side defaults to 0, but that value never reaches the comparison.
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
            // If either side is NaN, the comparison is false.
            return argLeft < argRight;
        }
    }
}
