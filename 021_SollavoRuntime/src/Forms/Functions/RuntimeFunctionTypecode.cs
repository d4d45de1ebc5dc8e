/*
 * Checks that TypeCode gets exactly one argument, then answers with the runtime's not-implemented
 * error and a message text.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;
using System;
using System.Collections.Generic;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1022)]
	public class RuntimeFunctionTypecode<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// A wrong count gives the invalid-value error before the not-implemented one is
			// reached.
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function TypeCode");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue arg)
		{
			// The argument is never read; EnhancedValue pairs the not-implemented error with its
			// message so callers see the reason.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("TypeCode not implemented")));
		}
	}
}
