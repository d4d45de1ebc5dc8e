/*
 * Computes e raised to a number. Call requires one argument. Implementation passes it, together
 * with ExpDoubleValue, to ArrayRuntimeFunctionHelpers.PerformArrayScalarUnaryOp. ExpDoubleValue
 * applies Math.Exp through the context's UnaryOpDouble with ReturnError handling. A failure the
 * helper reports through its flag is turned into an invalid-value error.
 */
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System;
    using System.Collections.Generic;

    [FunctionMetadata(21)]
    public class RuntimeFunctionExp<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function EXP");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, arguments[0]);
        }

        private static TValue ExpDoubleValue(IRuntimeFunctionContext<TValue> context, TValue value)
        {
            // Math.Exp(1) is about 2.71828. Above roughly 709.78 it returns positive infinity, and
            // for very negative inputs it returns 0.
            return context.UnaryOpDouble(ValueConverterErrorHandling.ReturnError, value, Math.Exp);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number)
        {
            var hadErrors = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarUnaryOp(context, number, ref hadErrors, ExpDoubleValue);
            if (hadErrors)
            {
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
            }
            return result;
        }
    }
}
