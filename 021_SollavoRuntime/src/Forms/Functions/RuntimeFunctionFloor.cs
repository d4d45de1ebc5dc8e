/*
 * Rounds a number down to a multiple of a significance. Call requires two arguments and passes
 * them straight to ArrayRuntimeFunctionHelpers.PerformArrayScalarBinaryOp, with Implementation as
 * the operation. If the helper sets its flag, the result is replaced by an invalid-value error.
 * Implementation resolves both values to doubles, rejects mismatched signs and leaves the rounding
 * to ExcelMathHelpers.Floor.
 */
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using System;

    [FunctionMetadata(285)]
    public class RuntimeFunctionFloor<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function FLOOR");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            var hadErrors = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarBinaryOp(context, arguments[0], arguments[1], ref hadErrors, Implementation);
            if (hadErrors)
            {
                result = RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return result;
        }
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number, TValue significance)
        {
            var hadErrors = false;
            // The number is converted and checked first, so a bad number returns before the
            // significance is resolved at all.
            var num = context.ResolveAndConvertToDouble(number, ref hadErrors);
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            var sig = context.ResolveAndConvertToDouble(significance, ref hadErrors);
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            // Signs must match, e.g. FLOOR(-2.5, 2) is an invalid-number error; a number of 0
            // is accepted with any significance.
            if (num != 0 && Math.Sign(num) != Math.Sign(sig))
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            // Reaching this line means the signs matched or the number was 0. Because Math.Sign(0)
            // is 0, a nonzero number with significance 0 has already been rejected: FLOOR(5, 0) is
            // an invalid-number error, while FLOOR(0, 0) gets here.
            var floor = ExcelMathHelpers.Floor(num, sig);
            return context.CreateValue(floor);
        }
    }
}
