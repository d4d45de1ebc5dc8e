/*
 * Rounds a number down to an integer. Call requires one argument; Implementation resolves it to a
 * double, adds a sign-dependent adjustment and floors the result to a multiple of 1.
 */
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(25)]
    public class RuntimeFunctionInt<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function INT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0]);
        }
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number)
        {
            var hadErrors = false;
            var number1 = context.ResolveAndConvertToDouble(number, ref hadErrors);
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            // The adjustment comes from FudgeFp for zero and positive inputs and from FudgeFpNeg
            // for negative ones. Because it is added before flooring, its size decides whether a
            // value just below a whole number rounds down or up.
            var sig = ( number1 < 0 ? number1.FudgeFpNeg() : number1.FudgeFp() );
            // Flooring moves negative values away from zero. When the adjustment is small next to
            // the fraction, -2.5 gives -3, where truncation would give -2.
            var res = ExcelMathHelpers.Floor(number1 + sig, 1);
            return context.CreateValue(res);
        }
    }
}
