/*
 * Checks that TIME gets hour, minute and second, then answers with the runtime's not-implemented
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
	[FunctionMetadata(66)]
	public class RuntimeFunctionTime<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// All three parts are required; any other count gives the invalid-value error before
			// the not-implemented one is reached.
			if (numberOfArguments != 3)
			{
                context.LogError("wrong number of arguments to function TIME");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0], arguments[1], arguments[2]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue hour, TValue minute, TValue second)
		{
			// None of the three arguments is read; EnhancedValue pairs the not-implemented error
			// with its message so callers see the reason.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("TIME not implemented")));
		}
	}
}
