/*
 * Returns the current local date and time as an OLE Automation serial number, in which the integer
 * part counts days and the fraction is the time of day, so noon adds 0.5.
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
	[FunctionMetadata(74)]
	public class RuntimeFunctionNow<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			bool gotError = false;

			// NOW takes no arguments; any argument logs an error and returns the invalid-value
			// error.
			if (numberOfArguments != 0)
            { 
                context.LogError("wrong number of arguments to function NOW");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			var result = Implementation(context, ref gotError);

			if (gotError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

			return context.CreateValue(result);
		}

		public double Implementation(IRuntimeFunctionContext<TValue> context, ref bool gotError)
		{
            // DateTime.Now is local time, so the result depends on the machine's time zone and
            // changes on each call.
            return DateTime.Now.ToOADate();
		}
	}
}
