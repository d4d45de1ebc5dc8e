using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionAcosh.</summary>
    [FunctionMetadata(233)]
    public class RuntimeFunctionAcosh<TValue>: IRuntimeFunction<TValue>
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
                context.LogError("wrong number of arguments to function ACOSH");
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
        /// Returns the inverse hyperbolic cosine of a number. 
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="argnumber">
        /// 
		/// Number",,"Any real number equal to or greater than 1.",,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,
        /// </param>		/// <returns>Returns a number</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber) // [NON_RANGED_ARG]

        {
            // The domain is x >= 1, because below 1 the square root term has no real value. Such
            // input is reported as an invalid number.
            if (argnumber < 1)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }
            // This computes ln(x + sqrt(x*x - 1)). For x = 1, s = 1 and the result is 0. For x =
            // 2, s is about 3.732 and the result is about 1.317.
            var s = argnumber + System.Math.Pow(argnumber * argnumber - 1, 0.5);
            try
            {
                // Any exception thrown while taking the logarithm or building the value becomes an
                // invalid-number error.
                var __result = System.Math.Log(s);
                return context.CreateValue(__result); // Generated return
            }
            catch (System.Exception)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }
        }
    }
}
