/*
 * Runs the NA function, which takes no arguments. Call rejects any argument and otherwise calls
 * Implementation with only the context. Implementation returns an enhanced value that pairs
 * RuntimeErrorNotImplemented with a message naming the function.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(10)]
	public class RuntimeFunctionNa<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// Even a single argument, as in NA(1), logs an error and returns the invalid-value
			// error.
			if (numberOfArguments != 0)
			{
				context.LogError("wrong number of arguments to function NA");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context)
		{
			// The error and its message are joined by EnhancedValue.Create and returned through
			// the runtime proxy.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("NA not implemented")));
		}
	}
}
