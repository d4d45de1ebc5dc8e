/*
 * Rounds a number to a given count of decimal places, with halves going away from zero, for
 * scalars or arrays. Call checks for exactly two arguments and hands both to the array helper,
 * with Implementation as the per-element operation. Implementation converts each pair to doubles
 * and applies ExcelRound. If the helper flags an error, the whole result is replaced by the
 * invalid-value error.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Reference;

using Sollavo.Runtime.CalculationModel;
using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(27)]

    public class RuntimeFunctionRound<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function ROUND");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            var gotError = false;
            var result = ArrayRuntimeFunctionHelpers<TValue>.PerformArrayScalarBinaryOp(context, arguments[0], arguments[1], ref gotError, Implementation);

            if (gotError)
                result = RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

            return result;
        }

        private static double ExcelRound(double number, double precision)
        {
            // The cast truncates toward zero, so a precision of 1.9 means 1 place and −1.5 means
            // −1.
            var places = (int)precision;
            if (precision < 0)
            {
                // Negative places round to tens, hundreds and so on: 1250 with precision −2 scales
                // to 12.5, rounds away from zero to 13, then scales back to 1300.
                return Math.Round(number * Math.Pow(10, places), MidpointRounding.AwayFromZero) * Math.Pow(10, -places);
            }
            else
            {
                // Math.Round throws for more than 15 decimals, so a larger count returns the
                // number unchanged.
                if (places > 15)
                    return number;
                return Math.Round(number, places, MidpointRounding.AwayFromZero);
            }
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number, TValue precision)
        {
            return context.BinaryOpDouble(ValueConverterErrorHandling.ReturnError, number, precision,
                    ExcelRound);
        }
    }
}
