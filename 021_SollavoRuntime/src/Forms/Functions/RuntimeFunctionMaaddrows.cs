/*
 * Runs the MAADDROWS function. Call accepts between one and four arguments and passes them on with
 * their count. Implementation returns an enhanced value that combines RuntimeErrorNotImplemented
 * with a text message naming the function.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(455)]
	public class RuntimeFunctionMaaddrows<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// Both limits are inclusive: 1 to 4 arguments pass, while 0 or 5 logs an error and
			// returns the invalid-value error.
			if (numberOfArguments < 1 || numberOfArguments > 4)
			{
				context.LogError("wrong number of arguments to function MAADDROWS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// The returned TValue wraps an EnhancedValue, which holds the error together with a
			// message value created through ValueProxy.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MAADDROWS not implemented")));
		}
	}
}
