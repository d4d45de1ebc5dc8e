/*
 * Runs the ISNA function. Call converts its single argument to a double through the context before
 * calling Implementation, and any count or conversion problem becomes the invalid-value error.
 * Implementation returns an enhanced value that pairs RuntimeErrorNotImplemented with a message.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(2)]
	public class RuntimeFunctionIsna<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// A count error is recorded in hasError instead of returning at once, so the
			// conversion below still runs when there are two or more arguments.
			var hasError = false;
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function ISNA");
				hasError = true;
			}

			// The guard keeps arguments[0] from being read when there are no arguments. In that
			// case argexpression stays 0.0, but the flag is already set from the count check.
			double argexpression = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref hasError) : default(double);

			// This single check covers both a wrong count and a failed conversion. For example,
			// ISNA(a, b) converts a and then returns the error here.
			if (hasError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

			return Implementation(context, argexpression);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argexpression)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ISNA not implemented")));
		}
	}
}
