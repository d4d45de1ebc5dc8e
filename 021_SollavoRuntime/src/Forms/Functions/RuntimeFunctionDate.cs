/*
 * Builds a date serial number from year, month and day. Call converts each argument to a double
 * and collects every failure in one shared flag. Only after that does it call Implementation,
 * which truncates the parts, replaces any out-of-range part and returns an OLE Automation date.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System;
using System.Collections.Generic;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(65)]
	public class RuntimeFunctionDate<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			bool gotError = false;

			// A wrong argument count is logged, but conversion still runs on the arguments that
			// exist; missing ones default to 0, and the flag forces the error result further down.
			if (numberOfArguments != 3)
			{
                context.LogError("wrong number of arguments to function DATE");
                gotError = true;
			}

			double argyear = numberOfArguments > 0 ? (double)context.ResolveAndConvertToDouble(arguments[0], ref gotError) : 0;
			double argmonth = numberOfArguments > 1 ? (double)context.ResolveAndConvertToDouble(arguments[1], ref gotError) : 0;
			double argday = numberOfArguments > 2 ? (double)context.ResolveAndConvertToDouble(arguments[2], ref gotError) : 0;

			if (gotError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

            double result = Implementation(argyear, argmonth, argday);

            return context.CreateValue(result);
		}

		public double Implementation(double argyear, double argmonth, double argday)
		{
            // Casting to int truncates toward zero, so a month of 3.9 becomes 3.
            int month = (int)argmonth;
            int day = (int)argday;
            int year = (int)argyear;

            // Out-of-range parts are replaced, not rejected: month 13 becomes 1, and year 0
            // becomes 2000.
            if (month < 1 || month > 12)
                month = 1;

            if (year < 1 || year > 9999)
                year = 2000;

            // Day is checked after year and month are fixed, so DaysInMonth always gets valid
            // input; day 31 with month 4 becomes 1 because that month has 30 days.
            if (day < 1 || day > DateTime.DaysInMonth(year, month))
                day = 1;

            var value = new DateTime(year, month, day);

            return value.ToOADate();
		}
	}
}
