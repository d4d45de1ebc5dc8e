/*
 * Returns the square root of one number. Call handles the argument count and the conversion,
 * answering with the invalid-value error. Implementation answers with the invalid-number error
 * when the input is negative or the root is not finite, which keeps bad arguments apart from bad
 * numbers.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.CalculationModel;
using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(20)]

    public class RuntimeFunctionSqrt<TValue> : IRuntimeFunction<TValue> where TValue : class
    {

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var gotError = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function SQRT");
                gotError = true;
            }
            var AArgnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0],ref gotError) : 0.0;
            if (gotError) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

            return Implementation(context, AArgnumber);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber)
        {
            // A negative input such as −4 is refused before Math.Sqrt is called.
            if (argnumber < 0) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            double result = Math.Sqrt(argnumber);
            // NaN passes the sign test above because any comparison with it is false, so Math.Sqrt
            // returns NaN and this check catches it; a positive infinite input is caught here too.
            if (double.IsNaN(result) || double.IsInfinity(result))
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }
            else
            {
                return context.CreateValue(result);
            }
        }
    }
}
