/*
 * Variant is the concrete value type over CalcValue raw values. Every constructor, implicit
 * operator and Create overload passes a CLR value through ValueProxy<CalcValue>.Proxy.CreateValue
 * (or CreateValueFromList) and stores the result as RawValue. Querying, converting and comparing
 * are inherited from VariantBase. Composite inputs (lists, enhanced pairs, app-defined values) are
 * unwrapped to their inner RawValue before the proxy sees them. ToRawValue and FromRawValue move
 * values between CalcValue and other raw representations with a DuplicatingVisitor, and skip it
 * when the type is already CalcValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.Values
{
	public class Variant : VariantBase<Variant, CalcValue>
	{
		//-------------------------------------------------//
		//					Constructors					//
		//-------------------------------------------------//
		public Variant()
			: base(null)
		{
		}

		/// <summary>
		/// Returns the shared instance built once in VariantBase's static constructor, so every
		/// read of Unset yields the same object.
		/// </summary>
		public static Variant Unset { get { return UnsetValue; } }

		public static Variant Empty { get { return EmptyValue; } }

		public static Variant FromRawValue(CalcValue value)
		{
			// The parameterless constructor passes null to the base, then the object initializer
			// overwrites RawValue; the protected setter is reachable here because Variant derives
			// from VariantBase.
			return new Variant { RawValue = value };
		}

		public Variant(double value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		public Variant(int value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		public Variant(string value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		public Variant(bool value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		public Variant(Guid value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		public Variant(DateTime value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		public Variant(decimal value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		public Variant(byte[] value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(value))
		{ }

		/// <summary>
		/// Each element contributes only its RawValue. Select is deferred, so elements are read
		/// when the proxy enumerates the sequence, and a null list throws ArgumentNullException
		/// from Select.
		/// </summary>
		public Variant(IEnumerable<Variant> list)
			: base(ValueProxy<CalcValue>.Proxy.CreateValueFromList(list.Select(v => v.RawValue)))
		{ }

		/// <summary>
		/// The pair's Value and ExtraData are each unwrapped to CalcValue and rebuilt as an
		/// EnhancedValue&lt;CalcValue&gt; before the proxy wraps it; the next constructor carries
		/// AppTypeNum over the same way.
		/// </summary>
		public Variant(EnhancedValue<Variant> pair)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(new EnhancedValue<CalcValue>(pair.Value.RawValue, pair.ExtraData.RawValue)))
		{ }

		public Variant(AppDefinedValue<Variant> value)
			: base(ValueProxy<CalcValue>.Proxy.CreateValue(new AppDefinedValue<CalcValue>(value.AppTypeNum, value.Value.RawValue)))
		{ }

		//-------------------------------------------------//
		//					Get raw value					//
		//-------------------------------------------------//
		public TDstValue ToRawValue<TDstValue>()
		{
			// Fast path: when the target is CalcValue itself, the raw value is returned as is, and
			// the cast through object is what lets the generic method return it as TDstValue.
			if (typeof(TDstValue) == typeof(CalcValue))
			{
				return (TDstValue)(object)RawValue;
			}

			// Otherwise a DuplicatingVisitor walks the raw value through the proxy and builds the
			// equivalent TDstValue, with UnusedType.UnusedValue filling the context argument.
			var visitor = new DuplicatingVisitor<CalcValue, TDstValue>();
			return ValueProxy<CalcValue>.Proxy.Accept<UnusedType, TDstValue>(UnusedType.UnusedValue, RawValue, visitor);
		}

		public static Variant FromRawValue<TSrcValue>(TSrcValue rawValue)
		{
			if (typeof(TSrcValue) == typeof(CalcValue))
			{
				// The as cast cannot yield null from a type mismatch here, because TSrcValue was
				// just checked to be CalcValue.
				return new Variant { RawValue = rawValue as CalcValue };
			}

			var visitor = new DuplicatingVisitor<TSrcValue, CalcValue>();
			return new Variant { RawValue = ValueProxy<TSrcValue>.Accept<UnusedType, CalcValue>(UnusedType.UnusedValue, rawValue, visitor) };
		}

		//-------------------------------------------------//
		//					Implicit operators				//
		//-------------------------------------------------//
		public static implicit operator Variant(double value)
		{
			// The implicit operators let callers write Variant v = 5 or v = "text", and the
			// compiler picks the overload by the operand's static type: 5 goes to the int operator
			// and 5.0 to the double one.
			return new Variant(value);
		}

		public static implicit operator Variant(int value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(string value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(bool value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(Guid value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(byte[] value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(decimal value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(DateTime value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(EnhancedValue<Variant> value)
		{
			return new Variant(value);
		}

		public static implicit operator Variant(AppDefinedValue<Variant> value)
		{
			return new Variant(value);
		}

		public static Variant Create(double value)
		{
			return new Variant(value);
		}

		public static Variant Create(int value)
		{
			return new Variant(value);
		}

		public static Variant Create(string value)
		{
			return new Variant(value);
		}

		public static Variant Create(bool value)
		{
			return new Variant(value);
		}

		public static Variant Create(Guid value)
		{
			return new Variant(value);
		}

		public static Variant Create(DateTime value)
		{
			return new Variant(value);
		}

		public static Variant Create(decimal value)
		{
			return new Variant(value);
		}

		public static Variant Create(byte[] value)
		{
			return new Variant(value);
		}

		public static Variant Create(IEnumerable<Variant> list)
		{
			return new Variant(list);
		}

		public static Variant CreateFromObject(object value)
		{
			// Unlike the typed overloads, the CLR type of value is known only at run time, so the
			// proxy's CreateFromObject chooses the representation.
			return new Variant { RawValue = ValueProxy<CalcValue>.Proxy.CreateFromObject(value) };
		}

		public static Variant Create(EnhancedValue<Variant> value)
		{
			return new Variant(value);
		}

		public static Variant Create(AppDefinedValue<Variant> value)
		{
			return new Variant(value);
		}

		public static Variant CreateAppDefinedValue(int id, Variant value)
		{
			return new Variant(AppDefinedValue.Create(id, value));
		}

		public static Variant CreateEnhancedValue(Variant value, Variant extraData)
		{
			return new Variant(EnhancedValue.Create(value, extraData));
		}
	}
}
