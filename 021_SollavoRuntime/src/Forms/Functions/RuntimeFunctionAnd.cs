/*
 * Evaluates a logical AND over its arguments. Call first checks that there are between one and
 * thirty arguments. Implementation then extracts each argument in order through the context and
 * stops at the first false one.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(36)]
	public class RuntimeFunctionAnd<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// Any count outside 1 to 30 logs an error and returns the invalid-value error, so 0 or
			// 31 arguments never reach Implementation.
			if (numberOfArguments < 1 || numberOfArguments > 30)
			{
				context.LogError("wrong number of arguments to function AND");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			var hasError = false;
			for (int i = 0; i < numberOfArguments; i++)
			{
				// The same hasError flag is passed by reference on every pass, so an extraction
				// failure on any argument shows up in the check just below.
				var argument = context.ExtractArgument(numberOfArguments, arguments, i, ref hasError, false);

				// An error returns the invalid-value error only if no earlier argument was false.
				// For AND(false, bad) the loop has already returned false before the bad argument
				// is extracted.
				if (hasError)
					return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

				if (!(argument))
					return context.CreateValue(false);
			}
			// True is reached only after every argument has been extracted and none was false or
			// failed.
			return context.CreateValue(true);
		}
	}
}
