/*
 * Chooses between branch values for IF. Call accepts two or three arguments. Implementation
 * extracts only the first argument as the test and returns arguments[1] or arguments[2] as they
 * were passed in, without extracting them through the context.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1)]
	public class RuntimeFunctionIf<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			if (numberOfArguments < 2 || numberOfArguments > 3)
			{
				context.LogError("wrong number of arguments to function IF");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			var hasError = false;

			// Only index 0 goes through ExtractArgument, and it is the only place where hasError
			// can be set.
			var argtest = context.ExtractArgument(numberOfArguments, arguments, 0, ref hasError, false);

			// A true test returns the second argument at once. The error flag is looked at only
			// after the test has come out false.
			if (argtest)
				return arguments[1];

			if (hasError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

			// With two arguments a false test gives the boolean false, so IF(0, x) yields false.
			// With three arguments it yields the third argument instead.
			if (numberOfArguments > 2)
				return arguments[2];
			else
				return context.CreateValue(false);
		}
	}
}
