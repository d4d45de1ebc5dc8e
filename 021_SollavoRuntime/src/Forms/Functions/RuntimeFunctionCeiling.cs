using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionCeiling.</summary>
    [FunctionMetadata(288)]
    public class RuntimeFunctionCeiling<TValue>: IRuntimeFunction<TValue>
        where TValue: class
    {
        /// <summary>Evaluate the function.</summary>
        /// <param name="context">The context in which to evaluate the function.</param>
        /// <param name="numberOfArguments">The number of supplied arguments.</param>
        /// <param name="arguments">The supplied arguments, already resolved.</param>
        /// <returns>The result of the function.</returns>
        /// <remarks>If you want to evaluate Function that uses Visitors use a proxy to get through, so for example look at the IRuntimeFunctionWorksheet.</remarks>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // CEILING needs both a number and a significance. Any other count is logged and
            // answered with an invalid-value error.
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function CEILING");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            
             // Arguments are resolved
            return Implementation(context, arguments[0], arguments[1]);
        }

        /// <summary>
        /// Rounds a number to the nearest integer or to the nearest multiple of significance.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="number">
        /// The value you want to round.
        /// </param>		/// <param name="significance">
        /// The multiple to which you want to round.
        /// </param>		/// <returns>Returns a double value</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue  number, TValue significance) // [NON_RANGED_ARG]

        {
            bool gotError = false;
            // Each argument is converted and checked on its own, so a bad number returns before
            // the significance is resolved.
            double num= context.ResolveAndConvertToDouble(number, ref gotError);
            if (gotError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            double sig = context.ResolveAndConvertToDouble(significance, ref gotError);
            if (gotError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // A zero significance has no multiple to round to, so it gives a divide-by-zero error
            // rather than an invalid value.
            if (sig == 0)
            {
                return context.CreateValue(CalcValueError.DivideByZero);
            }
            // The rounding itself is delegated to ExcelMathHelpers.Ceiling with the converted
            // number and significance.
            return context.CreateValue(ExcelMathHelpers.Ceiling(num,sig));
        }
    }
}
