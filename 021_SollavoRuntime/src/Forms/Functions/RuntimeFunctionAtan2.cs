using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionAtan2.</summary>
    [FunctionMetadata(97)]
    public class RuntimeFunctionAtan2<TValue>: IRuntimeFunction<TValue>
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
            // A wrong argument count sets the flag instead of returning. Each argument below is
            // read only when its position exists in the list.
            bool gotError = false;
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function ATAN2");
                gotError = true;
            }
            
             // Arguments are resolved
            double argx = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref gotError) : default(double);
            // Both conversions share one flag, so a failure in either argument gives an
            // invalid-value error.
            double argy = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref gotError) : default(double);
            if (gotError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, argx, argy);
        }

        /// <summary>
        /// Returns the arctangent of the specified x and y coordinates.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="argx">
        /// 
		/// X_Num",,"Is the x-coordinate of the point",,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,
        /// </param>		/// <param name="argy">
        /// 
		/// Y_Num",,"Is the y-coordinate of the point"
        /// </param>		/// <returns>Returns a number</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argx, double argy) // [NON_RANGED_ARG]

        {
            // When both coordinates are zero there is no defined angle, so this gives a
            // divide-by-zero error rather than the 0 that Math.Atan2 would return.
            if(argx==0 && argy==0)
            {
                return context.CreateValue(CalcValueError.DivideByZero);
            }

            // Math.Atan2 expects y first, so the arguments are passed in reverse of this method's
            // parameter order. With x = 1 and y = 1 the result is Pi/4, about 0.785.
            var __result = System.Math.Atan2(argy ,argx);
            return context.CreateValue(__result); // Generated return

		}
    }
}
