/*
 * Implements TRUNC. Call accepts one or two arguments, Implementation resolves the number and an
 * optional digit count, and ExcelMathHelpers.Trunc produces the double that Call wraps as a value.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(197)]
	public class RuntimeFunctionTrunc<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			bool gotError = false;
			if (numberOfArguments < 1 || numberOfArguments > 2)
			{
				context.LogError($"wrong number of arguments to function TRUNC");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			var result = Implementation(context, numberOfArguments, arguments, ref gotError);
			if (gotError)
			{
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return context.CreateValue(result);
		}

		/// <summary>
		/// Returns 0.0 with gotError set when either argument fails to convert, so callers must
		/// test the flag, since 0.0 is also a valid result.
		/// </summary>
		public double Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
			IList<TValue> arguments, ref bool gotError)
		{
			var x = context.ResolveAndConvertToDouble(arguments[0], ref gotError);
			if (gotError)
			{
				return 0.0;
			}

			// Defaults to 0 digits when only the number is given.
			int number_of_digits = 0;
			if (numberOfArguments > 1)
			{
				number_of_digits = context.ResolveAndConvertToInt32(arguments[1], ref gotError);
			}
			if (gotError)
			{
				return 0.0;
			}

			return ExcelMathHelpers.Trunc(x, number_of_digits);
		}
	}
}
