/*
 * Converts runtime values to double through the proxy's Accept callback. A null double? from the
 * visited overload marks failure, and error and lambda values always produce that null.
 */
using System;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public class RuntimeValueConverterDouble<TValue> : ValueConverterDouble<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, double?>
		where TValue : class
	{
		/// <summary>
		/// Example: converting an error value reaches the CalcValueError visit, gets null, sets
		/// gotError and returns 0.0.
		/// </summary>
		public override double ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			double? result = context.Accept(context, value, this);
			if (result.HasValue)
				return result.Value;
			gotError = true;
			return default(double);
		}

		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out double result)
		{
			double? result2 = context.Accept(context, value, this);
			if (result2.HasValue)
			{
				result = result2.Value;
				return true;
			}
			result = default(double);
			return false;
		}

		public double? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public double? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public double? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		/// <summary>
		/// Reflected values are dispatched again through Accept with this converter, so the proxy
		/// decides which typed visit converts them.
		/// </summary>
		public double? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}
	}
}
