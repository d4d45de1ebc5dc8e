/*
 * Checks that ApplyMatch gets exactly two arguments, then answers with the runtime's
 * not-implemented error and a message text.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1023)]
	public class RuntimeFunctionApplymatch<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// The argument count is checked first, so a wrong count gives the invalid-value error
			// rather than the not-implemented one.
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function ApplyMatch");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0], arguments[1]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue value, TValue match)
		{
			// Neither argument is read; EnhancedValue pairs the not-implemented error with a
			// message, so callers see the reason together with the error.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ApplyMatch not implemented")));
		}
	}
}
