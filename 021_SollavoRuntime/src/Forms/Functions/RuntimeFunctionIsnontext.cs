/*
 * Runs the ISNONTEXT function. Call requires exactly one argument and passes it to Implementation
 * unchanged. Implementation responds with an enhanced value that combines
 * RuntimeErrorNotImplemented with a text message naming the function.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(190)]
	public class RuntimeFunctionIsnontext<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// A wrong count is logged through the context and returns the invalid-value error,
			// which is a different error from the one Implementation returns.
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function ISNONTEXT");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue expression)
		{
			// The text value is created with ValueProxy and then wrapped together with the error
			// through EnhancedValue.Create.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ISNONTEXT not implemented")));
		}
	}
}
