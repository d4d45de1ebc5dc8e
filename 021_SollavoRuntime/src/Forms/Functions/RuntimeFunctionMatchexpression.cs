/*
 * Builds a match-expression value from a criteria and a result without evaluating either. Result
 * is wrapped in an EnhancedValue with Criteria attached, and that is wrapped again as an
 * app-defined value of the MatchExpression kind.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Models.Common;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1021)]
	public class RuntimeFunctionMatchexpression<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function MatchExpression");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0], arguments[1]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Criteria, TValue Result)
		{
            // Neither argument is resolved, so both are stored as passed; Result goes first and
            // Criteria second to EnhancedValue.Create.
            var enhancedValue = RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(Result, Criteria));

            return RuntimeValueProxy<TValue>.Proxy.CreateValue(AppDefinedValue.Create(RuntimeAppDefinedValue.MatchExpression, enhancedValue));
		}
	}
}
