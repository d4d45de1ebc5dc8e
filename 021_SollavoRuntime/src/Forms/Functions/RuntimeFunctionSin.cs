/*
 * Returns the sine of one number, which Math.Sin takes in radians. Call converts the argument
 * before checking the error flag, so a wrong argument count and a failed conversion both return
 * the invalid-value error. Implementation only wraps the result.
 */
using System;
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(15)]

    public class RuntimeFunctionSin<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var gotError = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function SIN");
                gotError = true;
            }
            // The count guard keeps a zero-argument call from indexing an empty list, and the flag
            // already set still makes that call return the error.
            var AArgnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0],ref gotError) : 0.0;
            if (gotError) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return Implementation(context, AArgnumber);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber)
        {
            return context.CreateValue(Math.Sin(argnumber));
        }
    }
}
