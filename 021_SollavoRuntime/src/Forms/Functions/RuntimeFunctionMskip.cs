using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionMskip.</summary>
    [FunctionMetadata(509)]
    public class RuntimeFunctionMskip<TValue>: IRuntimeFunction<TValue>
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
            // MSKIP takes exactly one argument. Any other count is logged and answered with an
            // invalid-value error before Implementation runs, so arguments[0] is only read when it
            // exists.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function MSKIP");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            
             // Arguments are resolved
            return Implementation(context, arguments[0]);
        }

        /// <summary>
        /// The MSKIP function is not supported; it always returns a not-implemented error.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="NumToSkip">
        /// The supplied argument.
        /// </param>		/// <returns>Returns a not-implemented error value</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue NumToSkip) // [NON_RANGED_ARG]

        {
            // The argument is never inspected, so every call with one argument fails. The error is
            // wrapped together with a text naming MSKIP, which gives callers both the
            // not-implemented error kind and the function that raised it.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,  ValueProxy<TValue>.Proxy.CreateValue("MSKIP not implemented") )); // Generated return
			}
    }
}
