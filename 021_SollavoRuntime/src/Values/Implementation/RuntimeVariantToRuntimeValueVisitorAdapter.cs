/*
 * Lets a visitor written against RuntimeValue be driven by the proxy's dispatch over raw TValue
 * values. Every call is forwarded to the wrapped visitor with the same context. Plain kinds pass
 * straight through, while composite kinds have each TValue part wrapped as a RuntimeValue by
 * FromRawValue before forwarding. RuntimeValue.Accept builds one of these around its visitor on
 * each call.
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
	public class RuntimeVariantToRuntimeValueVisitorAdapter<TContext,TValue,TResult> : IRuntimeValueVisitor<TContext, TValue, TResult> where TValue:class
	{
		/// <summary>
		/// Receives every forwarded call; the adapter keeps no other state.
		/// </summary>
		private readonly IRuntimeVariantVisitor<TContext,TResult> _inner;

		#region Public API

		public RuntimeVariantToRuntimeValueVisitorAdapter(IRuntimeVariantVisitor<TContext, TResult> inner)
		{
			_inner = inner;
		}
		#endregion

		#region Implementation of IVariantVisitor<TContext,TValue,TResult>

		

		public TResult VisitSpecial(TContext context, VariantTypeNum specialType)
		{
			return _inner.VisitSpecial(context, specialType);
		}

		public TResult Visit(TContext context, double value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, int value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, string value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, bool value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, Guid value)
		{
			return _inner.Visit(context,value);
		}

		public TResult Visit(TContext context, DateTime value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, EnhancedValue<TValue> value)
		{
			return _inner.Visit(context, new EnhancedValue<RuntimeValue>(RuntimeValue.FromRawValue(value.Value), RuntimeValue.FromRawValue(value.ExtraData)));
		}

		public TResult Visit(TContext context, AppDefinedValue<TValue> value)
		{
			return _inner.Visit(context, new AppDefinedValue<RuntimeValue>(value.AppTypeNum, RuntimeValue.FromRawValue(value.Value)));
		}

		public TResult Visit(TContext context, IEnumerable<TValue> valueList)
		{
			// The projection is lazy: each element is wrapped only when the inner visitor
			// enumerates the sequence, and wrapped again on every further enumeration.
			return _inner.Visit(context, from TValue v in valueList select RuntimeValue.FromRawValue(v));
		}

		public TResult Visit(TContext context, byte[] value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, decimal value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, CalcValueError value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, IReference value)
		{
			return _inner.Visit(context, value);
		}

		public TResult Visit(TContext context, RuntimeLambda<TValue> value)
		{
			// The lambda itself is never handed on; the inner visitor sees the plain string
			// "#Lambda", which it cannot tell apart from a string value holding that text.
			return _inner.Visit(context, "#Lambda");
		}

		public TResult VisitReflected(TContext context, TValue value)
		{
			// Sends the value back through the proxy's dispatch with this adapter, so it reaches
			// whichever Visit overload fits its actual kind.
			return RuntimeValueProxy<TValue>.Accept(context, value, this);
		}
		#endregion
	}
}
