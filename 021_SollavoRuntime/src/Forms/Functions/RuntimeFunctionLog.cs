/*
 * Computes the logarithm of a number to a given base. Call accepts one or two arguments, converts
 * them to doubles and passes both to Implementation, which forwards them with the context to
 * ExcelMathHelpers.Log.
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

    [FunctionMetadata(109)]
    public class RuntimeFunctionLog<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Arity errors and conversion errors share this flag. With zero arguments the number
            // becomes 0 without the list being read, and the flag, already set, keeps that value
            // from reaching Implementation.
            var hadErrors = false;
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function LOG");
                hadErrors = true;
            }
            var argnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref hadErrors) : 0;
            // An omitted base is passed on as 0, so LOG with one argument depends on how
            // ExcelMathHelpers.Log treats a base of 0.
            var argnumberBase = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref hadErrors) : 0;
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return this.Implementation(context, argnumber, argnumberBase);
        }
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber, double argnumberBase)
        {
            return ExcelMathHelpers.Log(context, argnumber, argnumberBase);
        }
    }
}
