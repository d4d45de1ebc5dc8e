using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionCosh.</summary>
    [FunctionMetadata(230)]
    public class RuntimeFunctionCosh<TValue>: IRuntimeFunction<TValue>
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
                context.LogError("wrong number of arguments to function COSH");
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
        /// Returns the hyperbolic cosine of a number
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="argnumber">
        /// Any real number.
        /// </param>		/// <returns>Returns a number</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber) // [NON_RANGED_ARG]

        {
            // For example, 0 gives 1 and 1 gives about 1.543. A large magnitude overflows to
            // infinity, and that result is passed on without a check.
            double __result = System.Math.Cosh(argnumber);
            return context.CreateValue(__result); // Generated return
        }
    }
}
