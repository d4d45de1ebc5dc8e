/*
 * Runs the ISLOGICAL function. Call requires exactly one argument and passes it to Implementation
 * as expression. Implementation answers with an enhanced value made from
 * RuntimeErrorNotImplemented and a message naming the function.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(198)]
	public class RuntimeFunctionIslogical<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// With zero or several arguments, this logs an error and returns the invalid-value
			// error before arguments[0] is read.
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function ISLOGICAL");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue expression)
		{
			// The returned TValue is the runtime proxy's wrapping of an EnhancedValue, which holds
			// the error together with the text value.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ISLOGICAL not implemented")));
		}
	}
}
