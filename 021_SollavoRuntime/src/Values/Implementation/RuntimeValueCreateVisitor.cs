/*
 * Builds a raw value of type TValue from each kind of runtime variant, so a dispatcher walking
 * some source value can produce the matching TValue, as RuntimeValue.From does with TValue set to
 * CalcValue. Every Visit overload ignores its context and hands its data to the matching create
 * method of RuntimeValueProxy<TValue>.Proxy. Plain kinds pass through unchanged. Composite kinds
 * (enhanced, app-defined, lists) hold RuntimeValue parts, and each part is first converted to
 * TValue with ToRawValue<TValue>. A lambda is kept only when it already matches TValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Implementation
{
	public partial class RuntimeValueCreateVisitor<TValue> : IRuntimeVariantVisitor<UnusedType,TValue> where TValue:class
	{
		#region Implementation of IVariantVisitor<UnusedType,TValue>

		public TValue VisitSpecial(UnusedType unusedContext, VariantTypeNum specialType)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateSpecial(specialType);
		}

		public TValue Visit(UnusedType unusedContext, double value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, int value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, string value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, bool value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, Guid value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, DateTime value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, EnhancedValue<RuntimeValue> value)
		{
			// The value and its extra data are converted separately. When TValue is CalcValue,
			// each ToRawValue call returns the part's own raw value; otherwise a duplicating
			// visitor rebuilds the part.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(new EnhancedValue<TValue>(value.Value.ToRawValue<TValue>(), value.ExtraData.ToRawValue<TValue>()));
		}

		public TValue Visit(UnusedType unusedContext, AppDefinedValue<RuntimeValue> value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(new AppDefinedValue<TValue>(value.AppTypeNum,value.Value.ToRawValue<TValue>()));
		}

		public TValue Visit(UnusedType unusedContext, IEnumerable<RuntimeValue> valueList)
		{
			// The query is lazy, so each element is converted only as CreateValueFromList
			// enumerates it.
			return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(from RuntimeValue v in valueList select v.ToRawValue<TValue>());
		}

		public TValue Visit(UnusedType unusedContext, byte[] value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, decimal value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, CalcValueError value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		public TValue Visit(UnusedType unusedContext, IReference value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}

		/// <summary>
		/// A lambda is built for one value type, so only a lambda of TValue is kept.
		/// </summary>
		public TValue Visit(UnusedType unusedContext, RuntimeLambda<RuntimeValue> value)
		{
			// The cast through object gives null unless the object is also a
			// RuntimeLambda<TValue>; in that case the result is an InvalidValue error value, not
			// an exception.
			var lambda = (object)value as RuntimeLambda<TValue>;
			return lambda != null ? RuntimeValueProxy<TValue>.Proxy.CreateValue(lambda) : RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
		}
		#endregion
	}
}
