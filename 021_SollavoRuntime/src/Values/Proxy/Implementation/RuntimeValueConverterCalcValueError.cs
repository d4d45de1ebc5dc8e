/*
 * Converts runtime values to struct results by double dispatch. ConvertValue and TryConvert pass
 * the value and the converter itself to the proxy's Accept, which calls back the Visit overload
 * that matches the value's kind. A null from that visit marks a failed conversion. The abstract
 * helper makes all four visits return null, so a subclass such as the error converter overrides
 * only the cases it can convert. The DateTime converter repeats the same pattern on top of its
 * core base class instead of the helper.
 */
using System;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	/// <summary>
	/// TResult is a struct, so each visit returns TResult? and uses null to signal that the value
	/// cannot be converted.
	/// </summary>
	public abstract class RuntimeValueConverterHelper<TValue, TResult> : CoreValueConverterHelper<TValue, TResult, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, TResult?>
		where TValue : class
		where TResult : struct
	{
		/// <summary>
		/// Example: if Accept routes to a visit that returns null, gotError becomes true and
		/// default(TResult) comes back. The flag is only ever set here, never cleared, so one flag
		/// can collect failures across several calls.
		/// </summary>
		public override TResult ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			TResult? result = context.Accept(context, value, this);
			if (result.HasValue)
				return result.Value;
			gotError = true;
			return default(TResult);
		}

		/// <summary>
		/// Uses the same dispatch as ConvertValue, but reports failure through the return value and
		/// leaves result at default(TResult).
		/// </summary>
		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out TResult result)
		{
			TResult? result2 = context.Accept(context, value, this);
			if (result2.HasValue)
			{
				result = result2.Value;
				return true;
			}
			result = default(TResult);
			return false;
		}

		public virtual TResult? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public virtual TResult? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			return null;
		}

		/// <summary>
		/// This visit is not virtual, so no subclass can override it, and lambdas always fail
		/// through this helper.
		/// </summary>
		public TResult? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		public virtual TResult? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return null;
		}
	}

	/// <summary>
	/// Only a CalcValueError input converts, and it is returned unchanged; references, lambdas and
	/// reflected values keep the helper's null and fail.
	/// </summary>
	public class RuntimeValueConverterCalcValueError<TValue> : RuntimeValueConverterHelper<TValue, CalcValueError>
		where TValue : class
	{
		public override CalcValueError? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return value;
		}
	}

	/// <summary>
	/// Runtime-specific visits reject errors and lambdas with null, so those inputs end as gotError
	/// with default(DateTime).
	/// </summary>
	public class RuntimeValueConverterDateTime<TValue> : ValueConverterDateTime<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, DateTime?>
		where TValue : class
	{
		public override DateTime ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			DateTime? result = context.Accept(context, value, this);
			if (result.HasValue)
				return result.Value;
			gotError = true;
			return default(DateTime);
		}

		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out DateTime result)
		{
			DateTime? result2 = context.Accept(context, value, this);

			if (result2.HasValue)
			{
				result = result2.Value;
				return true;
			}

			result = default(DateTime);
			return false;
		}

		public DateTime? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public DateTime? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public DateTime? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		/// <summary>
		/// Hands the value back to the proxy's Accept with this converter, so the outcome depends
		/// on which visit the proxy chooses for it.
		/// </summary>
		public DateTime? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}
	}
}
