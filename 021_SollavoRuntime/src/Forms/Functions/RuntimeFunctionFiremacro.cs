/*
 * Runs the FIREMACRO function. Call accepts two or three arguments and hands the whole list with
 * its count to Implementation. Implementation returns an enhanced error value that pairs
 * RuntimeErrorNotImplemented with a message naming the function.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(466)]
	public class RuntimeFunctionFiremacro<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// Both bounds are inclusive: 2 and 3 arguments pass, while 1 or 4 logs an error and
			// returns the invalid-value error.
			if (numberOfArguments < 2 || numberOfArguments > 3)
			{
				context.LogError("wrong number of arguments to function FIREMACRO");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// The result is built in three steps: make a text value with ValueProxy, combine it
			// with the error in EnhancedValue.Create, then wrap the result as a TValue through
			// RuntimeValueProxy.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("FIREMACRO not implemented")));
		}
	}
}
