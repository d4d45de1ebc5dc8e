/*
 * Turns one numeric argument into a one-character string for CHAR. Call checks the count and
 * resolves the argument to a double. Implementation rounds that double to an int and accepts only
 * 1 to 255: for example, 65.2 becomes 65 and yields "A". Values that fail either step log an error
 * and return the invalid-value error.
 */
using System;
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(111)]
    public class RuntimeFunctionChar<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            bool unknown = false;
            // A wrong count sets the flag without returning, so with two or more arguments the
            // first is still resolved before the shared flag rejects the call.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function CHAR");
                unknown = true;
            }

            var argnumber = ((numberOfArguments > 0) ? context.ResolveAndConvertToDouble(arguments[0], ref unknown) : default(double));

            if (unknown)
            {
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }

            return (Implementation(context, argnumber));
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber)
        {
            // Convert.ToInt32 rounds to the nearest even integer, so 65.5 becomes 66 and 66.5 also
            // becomes 66. A NaN or a value beyond the int range is rejected before the conversion.
            if (double.IsNaN(argnumber) || argnumber < int.MinValue || argnumber > int.MaxValue)
            {
                // This check comes before the conversion because Convert.ToInt32 throws on NaN and
                // on values outside the int range, and the error is meant to be a value. The
                // message is passed as a lambda, so formatting it is left to LogError.
                context.LogError(() => "The value {0} passed to CHAR is out of the valid range of 1..255.".FormatWith(argnumber));
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }
            int num = Convert.ToInt32(argnumber);

            string result;

            // The check applies to the rounded value: 0.4 rounds to 0 and fails, and 255.4 rounds
            // to 255 and passes.
            if (num < 1 || num > 255)
            {
                context.LogError(() => "The value {0} passed to CHAR is out of the valid range of 1..255.".FormatWith(num));
                return (RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            }
            // The cast takes the number directly as a UTF-16 code unit, so 255 becomes U+00FF.
            result = ((char)num).ToString();

            return (context.CreateValue(result));
        }
    }
}
