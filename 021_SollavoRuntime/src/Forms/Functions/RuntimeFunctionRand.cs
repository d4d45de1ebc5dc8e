/*
 * Produces a random number from ExcelMathHelpers.Rand for a call with no arguments. Passing any
 * argument logs an error and returns the invalid-value error instead.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(63)]

    public class RuntimeFunctionRand<TValue> : IRuntimeFunction<TValue> where TValue : class
    {

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 0)
            {
                context.LogError("wrong number of arguments to function RAND");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context)
        {
            // Nothing is cached here, so every call draws a fresh value from the helper.
            return context.CreateValue(ExcelMathHelpers.Rand());
        }
    }
}
