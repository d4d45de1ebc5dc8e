/*
 * Checks that DAYS360 gets two or three arguments, then answers with the runtime's not-implemented
 * error and a message text.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(220)]
	public class RuntimeFunctionDays360<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// Both date arguments are required and a third is optional; any other count gives the
			// invalid-value error before the not-implemented one.
			if (numberOfArguments < 2 || numberOfArguments > 3)
			{
                context.LogError("wrong number of arguments to function DAYS360");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// No argument is read; EnhancedValue pairs the not-implemented error with its message
			// so the reason travels with the error.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("DAYS360 not implemented")));
		}
	}
}
