/*
 * Rounds a number away from zero to the nearest odd integer. Call checks that there is exactly one
 * argument and passes it unconverted to Implementation, which resolves it to a double. A wrong
 * argument count or a failed conversion returns the invalid-value error.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(298)]

    public class RuntimeFunctionOdd<TValue> : IRuntimeFunction<TValue> where TValue : class
    {

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ODD");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0]);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number)
        {
            var gotError = false;
            var X = context.ResolveAndConvertToDouble(number, ref gotError);
            if (gotError) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            // A negative input uses −0.5 so the scaled value is positive and rounding up moves it
            // away from zero; dividing by the same factor restores the sign.
            double fHalf = X < 0.0 ? -0.5 : 0.5;
            // Trace, taking Ceiling(x, 1) as rounding up to a whole number: 2.5 gives
            // ceiling(1.75)=2, then (2−0.5)/0.5 = 3; −2 gives ceiling(1.5)=2, then 1.5/−0.5 = −3;
            // 0 gives 1.
            double fVal = (ExcelMathHelpers.Ceiling(X * fHalf + 0.5, 1) - 0.5) / fHalf;
            return context.CreateValue(fVal);
        }
           
    }
}
