/*
 * Converts runtime values to a sequence of values by dispatching through the proxy's Accept. A
 * null sequence from the chosen visit means failure, and errors and lambdas always return null.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public class RuntimeValueConverterValueList<TValue> : ValueConverterValueList<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, IEnumerable<TValue>>
		where TValue : class
	{
		/// <summary>
		/// Null from the visit means failure: gotError is set and null is returned, so callers must
		/// check the flag before enumerating.
		/// </summary>
		public override IEnumerable<TValue> ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			IEnumerable<TValue> result = context.Accept(context, value, this);
			if (result != null)
				return result;
			gotError = true;
			return null;
		}

		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out IEnumerable<TValue> result)
		{
			result = context.Accept(context, value, this);
			return result != null;
		}

		public IEnumerable<TValue> Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			return null;
		}

		public IEnumerable<TValue> Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public IEnumerable<TValue> Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return null;
		}

		/// <summary>
		/// Reflected values go back through Accept, so the proxy chooses which visit yields the
		/// list.
		/// </summary>
		public IEnumerable<TValue> VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}
	}
}
