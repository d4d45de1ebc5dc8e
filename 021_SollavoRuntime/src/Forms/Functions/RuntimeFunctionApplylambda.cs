/*
 * Calls a lambda with one value: both arguments are deep-resolved through the context, and then
 * LambdaHelper.CallLambda invokes the lambda with the value as its only argument.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1019)]
	public class RuntimeFunctionApplylambda<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// The function accepts exactly a value and a lambda; any other count logs an error and
			// returns the invalid-value error without calling anything.
			if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function ApplyLambda");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

            return Implementation(context, arguments[0], arguments[1]);
		}

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue value, TValue lambda)
        {
            value = context.DeepResolveToValue(value);
            lambda = context.DeepResolveToValue(lambda);

            // The lambda receives its arguments as an array, which here holds only the resolved
            // value.
            return LambdaHelper.CallLambda(context, lambda, new[] { value });
        }
    }
}
