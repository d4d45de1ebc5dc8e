/*
 * Converts runtime values to EnhancedValue<TValue> by letting the proxy's Accept pick the matching
 * Visit overload of this converter. The visits return a nullable EnhancedValue, and null means the
 * value cannot be converted. Error and lambda inputs are rejected that way.
 */
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public class RuntimeValueConverterEnhancedValue<TValue> : ValueConverterEnhancedValue<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, EnhancedValue<TValue>?>
		where TValue : class
	{
		/// <summary>
		/// When the visit yields null, gotError is set and default(EnhancedValue&lt;TValue&gt;) is
		/// returned; callers must check the flag, since the default struct is indistinguishable
		/// from a real result.
		/// </summary>
		public override EnhancedValue<TValue> ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			EnhancedValue<TValue>? result = context.Accept(context, value, this);
			if (result.HasValue)
				return result.Value;
			gotError = true;
			return default(EnhancedValue<TValue>);
		}

		/// <summary>
		/// Returns false with result left at default when the dispatched visit yields null.
		/// </summary>
		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out EnhancedValue<TValue> result)
		{
			EnhancedValue<TValue>? result2 = context.Accept(context, value, this);
			if (result2.HasValue)
			{
				result = result2.Value;
				return true;
			}
			result = default(EnhancedValue<TValue>);
			return false;
		}

		public EnhancedValue<TValue>? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public EnhancedValue<TValue>? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public EnhancedValue<TValue>? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		/// <summary>
		/// Re-enters Accept with the same converter, leaving the choice of the concrete visit to
		/// the proxy.
		/// </summary>
		public EnhancedValue<TValue>? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}
	}
}
