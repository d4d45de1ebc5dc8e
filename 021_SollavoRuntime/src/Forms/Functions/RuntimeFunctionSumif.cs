/*
 * Sums the cells of a range at the positions where cells of a criteria range meet a criterion. The
 * first argument is the criteria range and, without a third argument, also the range summed; a
 * third argument supplies a separate sum range. Any argument that is not an enumerable reference,
 * or that fails to resolve, returns the invalid-reference error. Matching positions are paired
 * with the sum range by index, and each value found there is converted to a double and added.
 */
using static Sollavo.Runtime.Forms.Functions.EvalVisitor.CurriedVisitorExtensions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.CalculationModel;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(345)]

    public class RuntimeFunctionSumif<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 2 || numberOfArguments > 3)
            {
                context.LogError("wrong number of arguments to function SUMIF");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The reference check runs before resolving, so a plain value such as a number gets
            // the invalid-reference error.
            if (!RuntimeValueProxy<TValue>.Proxy.IsEnumerableReference(arguments[0])) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidReference;
            var criteria = new Forms.Values.Helpers.ValueCriterion<TValue>(arguments[1]);

            var criteriaRangeResult = context.ResolveToEnumerable(arguments[0]);
            if (!criteriaRangeResult) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidReference;

            var sumRange = criteriaRangeResult.Value;
            if (numberOfArguments == 3)
            {
               if (!RuntimeValueProxy<TValue>.Proxy.IsEnumerableReference(arguments[2])) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidReference;
               var sumRangeResult = context.ResolveToEnumerable(arguments[2]);
               if (!sumRangeResult) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidReference;

               sumRange = sumRangeResult.Value;
            }

            // This query is lazy: the matching indexes are produced only when Sum runs below, in
            // the order of the criteria range.
            var offsetIndexes = criteriaRangeResult.Value
                                .Select((v, i) => Tuple.Create(v,i))
                                .Where(t => criteria.MeetsCriterion(context,t.Item1))
                                .Select(t=>t.Item2);

            var sumVal = context.CreateValue(0.0);
        
            // Materialised once so that ElementAtOrDefault indexes into a list instead of
            // enumerating the range again for each match.
            var sumList = sumRange.ToList();
            // A match past the end of the sum range yields null, which is replaced by the zero
            // value, as is a null element. For example, if the first and third of three criteria
            // cells match but the sum range holds two cells, only the first sum cell is added.
            var sum = offsetIndexes.Select(i => sumList.ElementAtOrDefault(i) ?? sumVal)
                                   .Select(value => context.ResolveAndConvertToDouble(value,0.0))
                                   .Sum();

            // When no cell matches, the sum is 0.
            return context.CreateValue(sum);
        }
    }
}
