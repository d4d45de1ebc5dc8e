/*
 * Implements the multiplication operator. Call requires two operands. Implementation passes them,
 * together with MultiplyDoubleValues, to ArrayRuntimeFunctionHelpers.PerformArrayScalarBinaryOp.
 * MultiplyDoubleValues leaves the conversion to the context's BinaryOpDouble with ReturnError
 * handling and supplies only the product. A failure the helper reports through its flag becomes an
 * invalid-value error.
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

    [FunctionMetadata(1002)]
    public class RuntimeFunctionMultiply<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function Multiply");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0], arguments[1]);
        }

        private TValue MultiplyDoubleValues(IRuntimeFunctionContext<TValue> context, TValue leftVal, TValue rightVal)
        {
            // No zero or range check is made here. The product follows double arithmetic, so 1e200
            // * 1e200 gives positive infinity.
            return context.BinaryOpDouble(ValueConverterErrorHandling.ReturnError, leftVal, rightVal, (v1, v2) => v1 * v2);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Left, TValue Right)
        {
            bool hadErrors = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarBinaryOp(context, Left, Right, ref hadErrors, MultiplyDoubleValues);
            if (hadErrors)
            {
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
            }
            return result;
        }
    }
}
