/*
 * Computes the natural logarithm. Call requires one argument, converts it to a double and hands it
 * to Implementation. Implementation leaves the calculation, and any domain error, to the
 * one-argument ExcelMathHelpers.Log.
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

    [FunctionMetadata(22)]
    public class RuntimeFunctionLn<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The arity error and a conversion error share one flag and give the same
            // invalid-value result. With no argument, 0 is used instead of reading arguments[0],
            // and the flag set below keeps it from reaching Implementation.
            var hadErrors = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function LN");
                hadErrors = true;
            }
            var argnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref hadErrors) : 0;
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return this.Implementation(context, argnumber);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber)
        {
            return ExcelMathHelpers.Log(context, argnumber);
        }
    }
}
