/*
 * Computes the WEEKDAY function. Call checks for one argument and resolves it through the context
 * to a date serial number. Implementation then maps that number to a day index running from 1 for
 * Sunday to 7 for Saturday. A bad count, an input the conversion rejects, or an out-of-range date
 * each become the invalid-value error.
 */
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System;
    using System.Collections.Generic;

    [FunctionMetadata(70)]
    public class RuntimeFunctionWeekday<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // One flag collects both the count error and any conversion failure, so the single
            // check that follows covers both cases.
            bool valueInvalid = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function WEEKDAY");
                valueInvalid = true;
            }
            // Passing the flag by ref lets the conversion mark the input invalid as well; with no
            // arguments the list is not indexed and 0 is used, but the flag is already set, so
            // that value never reaches Implementation.
            double argdate = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref valueInvalid) : 0;
            if (valueInvalid)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            double result;
            // DateTime.FromOADate throws ArgumentException for serial numbers outside its
            // supported range, and that is reported as the invalid-value error instead of
            // escaping.
            try
            {
                result = Implementation(argdate);
            }
            catch (ArgumentException)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return context.CreateValue(result);
        }

        public double Implementation(double argdate)
        {
            // DayOfWeek counts Sunday as 0 through Saturday as 6, so adding 1 gives 1 to 7; serial
            // 0 falls on a Saturday, giving 6 + 1 = 7.
            return (int)DateTime.FromOADate(argdate).DayOfWeek + 1;
        }
    }
}
