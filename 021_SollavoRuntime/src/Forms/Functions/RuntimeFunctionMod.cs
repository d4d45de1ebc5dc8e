/*
 * Computes the remainder of a division. Call requires two arguments. Implementation passes them,
 * together with ModDoubleValues, to ArrayRuntimeFunctionHelpers.PerformArrayScalarBinaryOp and
 * turns a failure flagged by the helper into an invalid-value error. ModDoubleValues resolves both
 * operands to doubles and returns a divide-by-zero error for a zero divisor.
 */
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System;
    using System.Collections.Generic;
    using Values;

    [FunctionMetadata(39)]
    public class RuntimeFunctionMod<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function MOD");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0], arguments[1]);
        }

        private static TValue ModDoubleValues(IRuntimeFunctionContext<TValue> context, TValue leftVal, TValue rightVal)
        {
            var hadErrors = false;
            var left = context.ResolveAndConvertToDouble(leftVal, ref hadErrors);
            var right = context.ResolveAndConvertToDouble(rightVal, ref hadErrors);
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            if (right == 0)
                return context.CreateValue(CalcValueError.DivideByZero);
            // Using the floor of the quotient gives the remainder the divisor's sign. MOD(7, 3) is
            // 7 - 3*2 = 1, MOD(-7, 3) is -7 - 3*(-3) = 2, and MOD(7, -3) is 7 - (-3)*(-3) = -2.
            // C#'s % operator would give -1 and 1 for the last two.
            return context.CreateValue(left - right * Math.Floor(left / right));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number, TValue divisor)
        {
            bool hadErrors = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarBinaryOp(context, number, divisor, ref hadErrors, ModDoubleValues);
            if (hadErrors)
            {
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
            }
            return result;
        }
    }
}
