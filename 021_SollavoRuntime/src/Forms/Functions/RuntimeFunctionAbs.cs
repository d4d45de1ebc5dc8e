using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionAbs.</summary>
    [FunctionMetadata(24)]
    public class RuntimeFunctionAbs<TValue>: IRuntimeFunction<TValue>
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
            // Implementation sets this flag when its argument cannot be converted to a number.
            // While it is set, the double that comes back carries no meaning and is thrown away.
            bool gotError = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ABS");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            
             // Arguments are resolved
            double __result = Implementation(context, ref gotError, arguments[0]);
            // A conversion failure is reported as an invalid value, not an invalid number.
            if (gotError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return context.CreateValue(__result);
        }

        /// <summary>
        /// Returns the absolute value of a number.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="number">
        /// The real number of which you want the absolute value.
        /// </param>		/// <returns>Returns a double value</returns>
		public double Implementation(IRuntimeFunctionContext<TValue> context, ref bool gotError, TValue number) // [NON_RANGED_ARG]

        {
            double argnumber = context.ResolveAndConvertToDouble(number, ref gotError);
            if (!gotError)
            {
                // For example, -2.5 gives 2.5 and 3 stays 3.
                return System.Math.Abs( argnumber); // Generated return
            }
            // This is reached only when gotError is set, and Call never wraps this placeholder
            // into a result.
            return default(double);

		}
    }
}
