using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionAcos.</summary>
    [FunctionMetadata(99)]
    public class RuntimeFunctionAcos<TValue>: IRuntimeFunction<TValue>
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
            // A wrong argument count sets the flag instead of returning, so the first argument may
            // still be converted. The result is an invalid-value error either way.
            bool gotError = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ACOS");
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
        /// Returns the inverse cosine of a number, in radians in the range 0 to Pi.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="argnumber">
        /// 
		/// Number",,"Is the cosine of the angle you want and must be from -1 to 1.",,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,
        /// </param>		/// <returns>Returns a number</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber) // [NON_RANGED_ARG]

        {
            // The domain is -1 to 1, inclusive. A value outside it is reported as an invalid
            // number, which keeps it distinct from the invalid-value error used when conversion
            // fails.
            if (argnumber < -1.0 || argnumber > 1.0)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }
            
            // The result is in radians: -1 gives Pi (about 3.14159) and 1 gives 0.
            var __result = System.Math.Acos(argnumber);
            return context.CreateValue(__result); // Generated return

		}
    }
}
