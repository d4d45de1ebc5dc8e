/*
 * Holds two converters that share the Accept-based dispatch. The abstract helper serves
 * reference-type results, where a null result itself means failure. The Int32 converter builds on
 * the core Int32 converter and uses a nullable int as its visit result. The helper's overridable
 * visits return null, so a subclass supplies only the cases it accepts.
 */
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	/// <summary>
	/// TResult is a class, so null serves as the failure marker instead of Nullable&lt;T&gt;; a
	/// conversion that really yields null cannot be told apart from a failure.
	/// </summary>
	public abstract class RuntimeValueConverterHelperNullable<TValue, TResult> : CoreValueConverterHelperNullable<TValue, TResult, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, TResult>
		where TValue : class
		where TResult: class
	{
		public override TResult ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			TResult result = context.Accept(context, value, this);
			if (result != null)
				return result;
			gotError = true;
			return default(TResult);
		}

		/// <summary>
		/// result is written straight from Accept, so on failure it already holds null and no
		/// separate default is needed.
		/// </summary>
		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out TResult result)
		{
			result = context.Accept(context, value, this);
			return result != null;
		}


		public virtual TResult Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public virtual TResult Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			return null;
		}

		/// <summary>
		/// This visit is not virtual, so subclasses cannot change how lambda values are handled.
		/// </summary>
		public TResult Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			throw new NotImplementedException();
		}

		public virtual TResult VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return null;
		}
	}

	/// <summary>
	/// Int32 converter: errors and lambdas visit to null, so ConvertValue returns 0 with gotError
	/// set, and TryConvert returns false.
	/// </summary>
	public class RuntimeValueConverterInt32<TValue> : ValueConverterInt32<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, int?>
		where TValue : class
	{
		public override int ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			int? result = context.Accept(context, value, this);
			if (result.HasValue)
				return result.Value;
			gotError = true;
			return default(int);
		}

		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out int result)
		{
			int? result2 = context.Accept(context, value, this);
			if (result2.HasValue)
			{
				result = result2.Value;
				return true;
			}
			result = default(int);
			return false;
		}

		public int? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public int? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public int? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		public int? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}
	}
}
