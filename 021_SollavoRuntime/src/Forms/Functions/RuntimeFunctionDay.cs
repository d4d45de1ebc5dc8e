/*
 * Extracts the day of the month from a date serial number: Call converts the one argument to a
 * double, and Implementation reads the day through DateTime.FromOADate, whose range error becomes
 * the invalid-value result.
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
	[FunctionMetadata(67)]
	public class RuntimeFunctionDay<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			bool gotError = false;

			if (numberOfArguments != 1)
			{
                context.LogError("wrong number of arguments to function DAY");
                gotError = true;
			}

			// With no argument, the value defaults to 0, but the flag has already been set by the
			// count check.
			double argdate = numberOfArguments > 0 ? (double)context.ResolveAndConvertToDouble(arguments[0], ref gotError) : 0;

			if (gotError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

            double result;
            // FromOADate throws ArgumentException for serial numbers outside the range it accepts;
            // the exception is caught here so it does not escape the call.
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
            // Only the day is read, so a time fraction such as the .75 in 40000.75 does not change
            // the result.
            return DateTime.FromOADate(argdate).Day;
		}
	}
}
