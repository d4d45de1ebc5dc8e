/*
 * Converts runtime values to Guid through the proxy's visitor dispatch, where a null Guid? from
 * the chosen visit means failure. Error values and lambdas are always refused with null.
 */
using System;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public class RuntimeValueConverterGuid<TValue> : ValueConverterGuid<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, Guid?>
		where TValue : class
	{
		/// <summary>
		/// A failed conversion returns Guid.Empty, the default, and sets gotError, so only the flag
		/// distinguishes it from a real empty Guid.
		/// </summary>
		public override Guid ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			Guid? result = context.Accept(context, value, this);
			if (result.HasValue)
				return result.Value;
			gotError = true;
			return default(Guid);
		}

		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out Guid result)
		{
			Guid? result2 = context.Accept(context, value, this);
			if (result2.HasValue)
			{
				result = result2.Value;
				return true;
			}
			result = default(Guid);
			return false;
		}

		public Guid? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public Guid? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public Guid? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		/// <summary>
		/// Routes reflected values back through Accept so the proxy selects the typed visit.
		/// </summary>
		public Guid? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}
	}
}
