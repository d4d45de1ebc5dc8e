/*
 * Runs the SYSTEMINFO function. Call converts its one argument to a double through the context and
 * passes it on as argIndex. A count or conversion error returns the invalid-value error.
 * Implementation answers with an enhanced value that pairs RuntimeErrorNotImplemented with a
 * message.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(501)]
	public class RuntimeFunctionSysteminfo<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// hasError collects both the count problem and any conversion failure, so one check
			// near the end of Call covers both.
			var hasError = false;
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function SYSTEMINFO");
				hasError = true;
			}

			// arguments[0] is read only when at least one argument exists. With none, argIndex
			// keeps the default 0.0, but hasError is already set from the count check.
			double argIndex = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref hasError) : default(double);

			// With two arguments the first is still converted, and then the flag set by the count
			// check makes Call return the invalid-value error here.
			if (hasError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

			return Implementation(context, argIndex);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argIndex)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("SYSTEMINFO not implemented")));
		}
	}
}
