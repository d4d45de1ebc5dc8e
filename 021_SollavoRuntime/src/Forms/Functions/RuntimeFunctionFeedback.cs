/*
 * Runs the FEEDBACK function. Call accepts exactly two arguments and passes the first as Value and
 * the second as DestName. Implementation always answers with an enhanced value that pairs
 * RuntimeErrorNotImplemented with a text message.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(533)]
	public class RuntimeFunctionFeedback<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// Any count other than two logs an error and returns the invalid-value error before
			// the arguments list is indexed, so arguments[0] and arguments[1] are only read when
			// both exist.
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function FEEDBACK");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0], arguments[1]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Value, TValue DestName)
		{
			// The message text is made through ValueProxy, wrapped together with the error by
			// EnhancedValue.Create, and turned into a TValue by the runtime proxy.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("FEEDBACK not implemented")));
		}
	}
}
