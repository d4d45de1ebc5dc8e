/*
 * Returns the constant pi as a workbook value for a call with no arguments. Any argument makes
 * Call log an error and return the invalid-value error.
 */
using System;
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{

    [FunctionMetadata(19)]

    public class RuntimeFunctionPi<TValue> : IRuntimeFunction<TValue> where TValue : class
    {

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var gotError = false;
            if (numberOfArguments != 0)
            {
                context.LogError("wrong number of arguments to function PI");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Implementation never sets gotError, so on this path the check below never fires and
            // Call always reaches CreateValue.
            var result = Implementation(context, ref gotError);
            if (gotError) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return context.CreateValue(result);
        }
        /// <summary>
        /// Neither parameter is read; the result is always Math.PI.
        /// </summary>
        public double Implementation(IRuntimeFunctionContext<TValue> context, ref bool gotError)
        {
            return Math.PI;
        }
    }
}
