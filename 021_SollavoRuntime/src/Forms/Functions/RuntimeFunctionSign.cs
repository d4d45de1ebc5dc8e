/*
 * Returns 1, −1 or 0 according to the sign of a number, element by element when the argument is an
 * array. Call checks for exactly one argument. Implementation passes it to the array helper with
 * SignDoubleValue, which converts each element to a double and maps its sign.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.CalculationModel;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(26)]

    public class RuntimeFunctionSign<TValue> : IRuntimeFunction<TValue> where TValue : class
    {

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function SIGN");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0]);
        }

        static TValue SignDoubleValue(IRuntimeFunctionContext<TValue> context, TValue value)
        {
            return context.UnaryOpDouble(ValueConverterErrorHandling.ReturnError, value,
                v => v > 0 ? 1.0 : v < 0 ? -1.0 : 0.0);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number)
        {
            var gotError = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarUnaryOp(context, number, ref gotError, SignDoubleValue);
            // If the helper raises the flag, the whole result, array or not, becomes a single
            // invalid-value error built from CalcValueError.InvalidValue.
            if (gotError)
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);

            return result;
        }
    }
}
