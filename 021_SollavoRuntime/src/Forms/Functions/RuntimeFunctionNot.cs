/*
 * Negates one logical argument. Call requires exactly one argument. Implementation resolves that
 * argument to a bool through the context and returns the opposite value, or the invalid-value
 * error if resolution fails.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(38)]
	public class RuntimeFunctionNot<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// Zero or several arguments log an error and return the invalid-value error before
			// arguments[0] is read.
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function NOT");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue logical)
		{
			bool hasError = false;
			// ResolveAndConvertToBool sets hasError when the argument cannot become a bool, and
			// the check below relies on that flag.
			var resolved = context.ResolveAndConvertToBool(logical, ref hasError);

			if (hasError)
			{
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// The negation happens only after a successful conversion, so a true input gives false
			// and a false input gives true.
			return context.CreateValue(!resolved);
		}
	}
}
