/*
 * Implements the division operator. Call requires exactly two operands. Implementation passes
 * them, together with DivideDoubleValues, to
 * ArrayRuntimeFunctionHelpers.PerformArrayScalarBinaryOp. DivideDoubleValues resolves both values
 * to doubles and divides them. If the helper reports a failure through its flag, the result
 * becomes an invalid-value error.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using System.Collections.Generic;

    [FunctionMetadata(1003)]
    public class RuntimeFunctionDivide<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function Divide");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0], arguments[1]);
        }

        private static TValue DivideDoubleValues(IRuntimeFunctionContext<TValue> context, TValue leftVal, TValue rightVal)
        {
            // Both conversions share one flag, so a failure in either operand gives the
            // invalid-value result. The second conversion still runs after the first one fails.
            var hadErrors = false;
            var left = context.ResolveAndConvertToDouble(leftVal, ref hadErrors);
            var right = context.ResolveAndConvertToDouble(rightVal, ref hadErrors);
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            // A zero divisor yields a divide-by-zero error value instead of the infinity or NaN
            // that plain double division would produce. For example, 7 and 2 give 3.5.
            if (right == 0)
                return context.CreateValue(CalcValueError.DivideByZero);
            return context.CreateValue(left / right);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Left, TValue Right)
        {
            bool hadErrors = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarBinaryOp(context, Left, Right, ref hadErrors, DivideDoubleValues);
            if (hadErrors)
            {
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
            }
            return result;
        }
    }
}
