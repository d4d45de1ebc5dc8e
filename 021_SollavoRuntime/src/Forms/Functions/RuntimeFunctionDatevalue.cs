/*
 * Turns date text into a date serial number. Call converts the single argument to a string and
 * rejects any text that DateTime.TryParse cannot read. Implementation then parses the text again
 * and returns its OLE Automation date.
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
	[FunctionMetadata(140)]
	public class RuntimeFunctionDatevalue<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			bool gotError = false;

			if (numberOfArguments != 1)
			{
                context.LogError("wrong number of arguments to function DATEVALUE");
                gotError = true;
			}

			// With no argument the text stays null, but the count error has already set the flag.
			string argtext = numberOfArguments > 0 ? context.ResolveAndConvertToString(arguments[0], ref gotError) : null;

			if (gotError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

			DateTime parsed;
			// TryParse follows the current culture, so the same text can parse on one machine and
			// fail on another; a failure gives the invalid-value error.
			if (!DateTime.TryParse(argtext, out parsed))
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

            double result = Implementation(argtext);

            return context.CreateValue(result);
		}

		public double Implementation(string argtext)
		{
			var value = DateTime.MinValue;

            if (DateTime.TryParse(argtext, out value))
            {
                return value.ToOADate();
            }

            // Text that cannot be parsed returns 0 here; Call refuses such text before this, as 0
            // is itself a valid OA date.
            return 0;
		}
	}
}
