/*
 * Subtracts the second argument from the first, as scalars or element by element for arrays, when
 * called with exactly two arguments. Implementation hands both to the array helper with
 * SubtractDoubleValues, which converts each pair to doubles. If the helper flags an error, the
 * whole result becomes the invalid-value error.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.CalculationModel;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(1001)]
    
    public class RuntimeFunctionSubtract<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function Subtract");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0], arguments[1]);
        }

        TValue SubtractDoubleValues(IRuntimeFunctionContext<TValue> context, TValue leftVal, TValue rightVal)
        {
            return context.BinaryOpDouble(ValueConverterErrorHandling.ReturnError, leftVal, rightVal,
                (v1, v2) => v1 - v2);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Left, TValue Right)
        {
            var gotError = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarBinaryOp(context, Left, Right, ref gotError, SubtractDoubleValues);
            if (gotError)
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);

            return result;
        }   
    }
}
