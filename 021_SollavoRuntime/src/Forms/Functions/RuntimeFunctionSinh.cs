/*
 * Returns the hyperbolic sine of one number. Call resolves the argument to a double and returns
 * the invalid-value error on a wrong count or a failed conversion. Otherwise it wraps the plain
 * double that Implementation computes.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.CalculationModel;
using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(229)]
    
    public class RuntimeFunctionSinh<TValue> : IRuntimeFunction<TValue> where TValue : class
    {

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var gotError = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function SINH");
                gotError = true;
            }
            // Reads arguments[0] only when it exists, so a zero-argument call reaches the error
            // return instead of indexing an empty list.
            var AArgnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref gotError) : 0.0;
            if (gotError) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            var resultValue = Implementation(AArgnumber);
            return context.CreateValue(resultValue);
        }

        public double Implementation(double argnumber)
        {

            // There is no range check, so an input such as 1000 overflows and returns positive
            // infinity to Call.
            return Math.Sinh(argnumber);
        }
    }
}
