/*
 * Rounds a number away from zero to the next even integer. Call requires one argument, and
 * Implementation resolves it to a double and rounds in steps of two.
 */
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(279)]
    public class RuntimeFunctionEven<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function EVEN");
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
            // Scaling by half with the input's sign turns a step of 2 into a step of 1 on a
            // positive value. One Ceiling call then serves both signs, and dividing by the same
            // factor restores the scale and sign. If Ceiling(x, 1) rounds up to a whole number, 3
            // becomes 1.5, then 2, then 4; -3 becomes 1.5, then 2, then -4; 0 stays 0.
            var sig = (number1 < 0 ? -0.5 : 0.5);
            var res = ExcelMathHelpers.Ceiling(number1 * sig, 1) / sig;
            return context.CreateValue(res);
        }
    }
}
