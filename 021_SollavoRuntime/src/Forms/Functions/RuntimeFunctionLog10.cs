/*
 * Computes the base-10 logarithm. Call requires one argument and converts it to a double.
 * Implementation calls ExcelMathHelpers.Log with a fixed base of 10, whereas LOG takes its base
 * from the formula.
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

    [FunctionMetadata(23)]
    public class RuntimeFunctionLog10<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // One flag carries both the arity error and a conversion error, so either one gives
            // the invalid-value result. With no argument, 0 is used and never reaches
            // Implementation.
            var hadErrors = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function LOG10");
                hadErrors = true;
            }
            var argnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref hadErrors) : 0;
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return this.Implementation(context, argnumber);
        }
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber)
        {
            return ExcelMathHelpers.Log(context, argnumber, 10);
        }
    }
}
