using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionMuserentry.</summary>
    [FunctionMetadata(518)]
    public class RuntimeFunctionMuserentry<TValue>: IRuntimeFunction<TValue>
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
            // MUSERENTRY takes exactly two arguments. Any other count is logged and answered with
            // an invalid-value error, so arguments[0] and arguments[1] are only read when both
            // exist.
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function MUSERENTRY");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            
             // Arguments are resolved
            return Implementation(context, arguments[0], arguments[1]);
        }

        /// <summary>
        /// The MUSERENTRY function is not supported; it always returns a not-implemented error.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="Value">
        /// The value to enter.
        /// </param>		/// <param name="Destination">
        /// The destination cell.
        /// </param>		/// <returns>Returns a not-implemented error value</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Value, TValue Destination) // [NON_RANGED_ARG]

        {
            // Neither the value nor the destination is inspected, so a correctly counted call
            // still fails. The error is wrapped together with a text naming MUSERENTRY, which
            // gives callers both the not-implemented error kind and the function that raised it.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,  ValueProxy<TValue>.Proxy.CreateValue("MUSERENTRY not implemented") )); // Generated return
			}
    }
}
