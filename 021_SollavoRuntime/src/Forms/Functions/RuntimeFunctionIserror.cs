/*
 * Checks whether a single argument is an error value. Call requires exactly one argument.
 * Implementation deeply resolves that argument through the context and tests the result with the
 * runtime proxy's IsError, returning the shared True or False value.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Core.Values.Proxy; using Sollavo.Runtime.Reference; using Sollavo.Runtime.CalculationModel; using Sollavo.Core; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(3)]
	public class RuntimeFunctionIserror<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// A wrong count gives the invalid-value error, not False, so ISERROR() reports an
			// error instead of answering the question.
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function ISERROR");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue expression)
		{
			// IsError is applied to the value that DeepResolveToValue returns, not to the raw
			// argument that was passed in.
			var value = context.DeepResolveToValue(expression);
			if (RuntimeValueProxy<TValue>.Proxy.IsError(value))
			{
				return ValueProxy<TValue>.True;
			}
			
			return ValueProxy<TValue>.False;
		}
	}
}
