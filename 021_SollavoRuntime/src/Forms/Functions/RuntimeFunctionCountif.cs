using Sollavo.Core;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Values.Helpers;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionCountif.</summary>
    [FunctionMetadata(346)]
    public class RuntimeFunctionCountif<TValue>: IRuntimeFunction<TValue>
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
            // COUNTIF needs exactly a range and a criterion. Any other count is logged and
            // answered with an invalid-value error.
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function COUNTIF");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            
             // Arguments are resolved
            return Implementation(context, arguments[0], arguments[1]);
        }

        /// <summary>
        /// Counts the number of cells within a range that meet the given criteria.
        /// </summary>
        /// <param name="context">The context in which to evaluate the function.</param>
		/// <param name="range">
        /// The range of cells you want evaluated.
        /// </param>		/// <param name="criteria">
        /// The criteria that controls which cells should be counted.
        /// </param>		/// <returns>Returns the number of matching cells</returns>
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue range, TValue criteria) // [NON_RANGED_ARG]

        {
            // The criterion is fully resolved once, before the range is walked, and then reused
            // for every cell.
            var testCriteria =new ValueCriterion<TValue>( context.DeepResolveToValue(criteria));
            var result = context.ResolveToEnumerable(range);
            // If the range cannot be resolved to a sequence of values, the result is an
            // invalid-value error, not a count of zero.
            if (!result)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Only values that meet the criterion are counted, so an empty range gives 0.
            int count = result.Value.Where((v) => testCriteria.MeetsCriterion(context, v)).Count();

            return context.CreateValue(count);
        }
    }
}
