/*
 * Converts runtime values to decimal through the proxy's visitor dispatch. ConvertValue and
 * TryConvert call Accept with this converter, and a null decimal? from the chosen visit means
 * failure. Errors and lambdas always visit to null.
 */
using System;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public class RuntimeValueConverterDecimal<TValue> : ValueConverterDecimal<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, decimal?>
		where TValue : class
	{
		/// <summary>
		/// On failure this sets gotError and returns 0m; the flag is never reset here, so an
		/// earlier failure stays recorded.
		/// </summary>
		public override decimal ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			decimal? result = context.Accept(context, value, this);
			if (result.HasValue)
				return result.Value;
			gotError = true;
			return default(decimal);
		}

		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out decimal result)
		{
			decimal? result2 = context.Accept(context, value, this);
			if (result2.HasValue)
			{
				result = result2.Value;
				return true;
			}
			result = default(decimal);
			return false;
		}

		public decimal? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public decimal? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public decimal? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		/// <summary>
		/// Sends reflected values back through Accept, so the proxy picks the visit that produces
		/// the final decimal.
		/// </summary>
		public decimal? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}
	}
}
