/*
 * Calls a lambda with a variable list of arguments: the first argument is deep-resolved to get the
 * lambda, and the rest are passed on to LambdaHelper.CallLambda in their original order.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1020)]
	public class RuntimeFunctionCalllambda<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// The function takes one lambda plus up to 30 arguments; CallLambda(f) calls f with no
			// arguments.
			if (numberOfArguments < 1 || numberOfArguments > 31)
			{
                context.LogError("wrong number of arguments to function CallLambda");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var lambda = context.DeepResolveToValue(arguments[0]);

            // Only the lambda is deep-resolved; the remaining arguments are copied into a new
            // array as they came, so CallLambda(f, 1, 2) passes [1, 2].
            return LambdaHelper.CallLambda(context, lambda, arguments.Skip(1).ToArray());
        }
    }
}
