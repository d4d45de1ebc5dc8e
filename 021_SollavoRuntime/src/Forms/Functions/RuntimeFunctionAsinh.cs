using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionAsinh.</summary>
    [FunctionMetadata(232)]
    public class RuntimeFunctionAsinh<TValue>: IRuntimeFunction<TValue>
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
            // A wrong argument count sets the flag instead of returning. The count check below
            // keeps an empty list from being indexed, and the outcome is still an invalid-value
            // error.
            bool gotError = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ASINH");
                gotError = true;
            }
            
             // Arguments are resolved
            double argnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref gotError) : default(double);
            if (gotError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, argnumber);
        }

        /// <summary>
        /// Returns the inverse hyperbolic sine of a number.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="argnumber">
        /// 
		/// Number",,"Any real number.",,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,
        /// </param>		/// <returns>Returns a number</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber) // [NON_RANGED_ARG]

        {
            
            // This computes ln(|x| + sqrt(x*x + 1)) and gives it the sign of x. For x = 0, s = 1 and the result is 0. For x =
            // 1, s is about 2.414 and the result is about 0.881.
            var s = System.Math.Abs(argnumber) + System.Math.Pow(argnumber * argnumber + 1, 0.5);
            double result= argnumber < 0 ? -System.Math.Log(s) : System.Math.Log(s);
            // A non-finite result is reported as an invalid number instead of being returned. For
            // example, a very large x can overflow x*x to infinity.
            if (double.IsNaN(result) || double.IsInfinity(result))
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }
            return context.CreateValue(result);
        }
    }
}
