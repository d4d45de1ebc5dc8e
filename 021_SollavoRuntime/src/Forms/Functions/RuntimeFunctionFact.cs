/*
 * Computes the factorial of a whole number. Call requires one argument; Implementation converts it
 * to an int, checks its range and multiplies in a double.
 */
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using System.Collections.Generic;

    [FunctionMetadata(184)]
    public class RuntimeFunctionFact<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function FACT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0]);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number)
        {
            var hadErrors = false;
            var num = context.ResolveAndConvertToInt32(number, ref hadErrors);
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            // 170 is the largest n whose factorial fits in a double, at about 7.26e306; 171! would
            // overflow to infinity. Larger inputs and negative inputs therefore give an
            // invalid-number error.
            if (num < 0 || num > 170)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            // The loop multiplies from num down to 2, so 0 and 1 skip it and return 1. For 5 it
            // multiplies 5, 4, 3 and 2 to give 120.
            var fact = 1.0;
            while (num > 1)
            {
                fact *= num--;
            }
            return context.CreateValue(fact);
        }
    }
}
