using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionCos.</summary>
    [FunctionMetadata(16)]
    public class RuntimeFunctionCos<TValue>: IRuntimeFunction<TValue>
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
                context.LogError("wrong number of arguments to function COS");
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
        /// Returns the cosine of the given angle
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="argnumber">
        /// 
		/// Number",,"Is the angle in radians for which you want the cosine."
        /// </param>		/// <returns>Returns a number</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber) // [NON_RANGED_ARG]

        {
            // The angle is in radians: 0 gives 1 and Pi gives -1. The result is passed on without
            // any range or NaN check.
            var __result = System.Math.Cos(argnumber);
            return context.CreateValue(__result); // Generated return
			}
    }
}
