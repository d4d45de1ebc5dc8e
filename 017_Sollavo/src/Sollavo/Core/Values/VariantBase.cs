/*
 * Shared base for variant wrappers. It holds one raw value of type TValue and routes every type
 * test, conversion, equality and ordering check through the static ValueProxy<TValue>.Proxy, so
 * the wrapper itself never inspects the raw representation. TSelf is the derived class, and its
 * new() constraint lets the base build fresh instances for the static constants and for
 * ToRuntimeValue. The Try and Convert methods report conversion failure through their bool result
 * via TryConvert, while the As properties go through ConvertOrThrow and raise
 * InvalidCastException. Composite results (lists, app-defined and enhanced values) are rewrapped
 * part by part into TSelf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.Values
{
	/// <summary>
	/// Static fields exist once per closed generic type, so VariantBase&lt;Variant, CalcValue&gt;
	/// has its own constants and Comparer, set up before that type's statics are first used.
	/// </summary>
	public class VariantBase<TSelf, TValue> : IEquatable<TSelf>, IComparable<TSelf>, IVariantBase<TValue>
		where TSelf : VariantBase<TSelf, TValue>, new()
	{
		public static readonly TSelf UnsetValue;
		public static readonly TSelf EmptyValue;
		public static readonly TSelf SentinalValue;
		public static readonly TSelf True;
		public static readonly TSelf False;
		protected static IComparer<TValue, TValue> Comparer = new ValueComparer<TValue, TValue>();

		protected delegate TOutput Converter<in TInput, out TOutput>(TInput value, ref bool error);

		public TValue RawValue { get; protected set; }

		public TResult Accept<TContext, TResult>(TContext context, IVariantVisitor<TContext, TResult> visitor)
		{
			// The adapter turns the caller's variant-level visitor into the raw-value visitor the
			// proxy dispatches on, and the context is handed to the proxy along with the raw
			// value.
			return ValueProxy<TValue>.Proxy.Accept(context, RawValue, new VariantVisitorAdapter<TContext, TValue, TResult>(visitor));
		}

		static VariantBase()
		{
			// Each constant wraps the matching raw value from the proxy. The Comparer field
			// initializer has already run, because C# executes static field initializers before
			// the static constructor body.
			UnsetValue = new TSelf { RawValue = ValueProxy<TValue>.UnsetValue };
			EmptyValue = new TSelf { RawValue = ValueProxy<TValue>.EmptyValue };
			SentinalValue = new TSelf { RawValue = ValueProxy<TValue>.SentinalValue };
			True = new TSelf { RawValue = ValueProxy<TValue>.True };
			False = new TSelf { RawValue = ValueProxy<TValue>.False };
		}

		protected bool TryConvert<TResult>(Converter<TValue, TResult> converter, out TResult result)
		{
			// The flag starts false, and the converter may set it through the ref parameter. The
			// result is assigned either way, so on failure it holds whatever the converter
			// returned, and callers must go by the bool.
			var gotError = false;
			result = converter(RawValue, ref gotError);
			return !gotError;
		}

		protected TResult ConvertOrThrow<TResult>(Converter<TValue, TResult> converter)
		{
			TResult result;
			if (!TryConvert(converter, out result))
			{
				// Thrown without a message or source type; every As property below ends up here
				// when conversion fails.
				throw new InvalidCastException();
			}
			return result;
		}

		public bool TryConvertToDouble(out double result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToDouble, out result);
		}

		public bool TryConvertToInt32(out int result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToInt32, out result);
		}

		public bool ConvertToBool(out bool result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToBool, out result);
		}

		public bool ConvertToString(out string result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToString, out result);
		}

		public bool ConvertToGuid(out Guid result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToGuid, out result);
		}

		public bool ConvertToDateTime(out DateTime result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToDateTime, out result);
		}
		public bool ConvertToDecimal(out decimal result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToDecimal, out result);
		}

		public bool ConvertToByteArray(out byte[] result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToByteArray, out result);
		}

		public bool ConvertToValueList(out IEnumerable<TValue> result)
		{
			return TryConvert(ValueProxy<TValue>.Proxy.ConvertToValueList, out result);
		}

		public T AsGeneric<T>()
		{
			// VariantTypeGenericHelper maps the CLR type T to a type number, and the switch
			// forwards to the matching As property. For example, AsGeneric<int>() takes the Int32
			// case and returns AsInt32, which throws InvalidCastException if the value cannot
			// convert. The cast through object boxes the result and unboxes it as T.
			switch ((VariantTypeNum)VariantTypeGenericHelper<TValue, T>.VariantType.TypeNum)
			{
				// The special kinds have no payload to return, so requesting one of them as a
				// target type is rejected.
				case VariantTypeNum.Unset:
				case VariantTypeNum.Empty:
				case VariantTypeNum.Sentinal:
					throw new InvalidOperationException();
				case VariantTypeNum.Double:
					return (T)(object)(AsDouble);
				case VariantTypeNum.Int32:
					return (T)(object)(AsInt32);
				case VariantTypeNum.String:
					return (T)(object)(AsString);
				case VariantTypeNum.Boolean:
					return (T)(object)(AsBool);
				case VariantTypeNum.Guid:
					return (T)(object)(AsGuid);
				case VariantTypeNum.DateTime:
					return (T)(object)(AsDateTime);
				case VariantTypeNum.ValueList:
					return (T)(object)(AsValueList);
				case VariantTypeNum.ByteArray:
					return (T)(object)(AsByteArray);
				case VariantTypeNum.Decimal:
					return (T)(object)(AsDecimal);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public T ConvertToGeneric<T>(ref bool gotError)
		{
			// This uses the same type mapping as AsGeneric, but conversion failure is reported by
			// the proxy converter through gotError instead of an exception. The flag is passed
			// straight through, so callers should start it at false, as TryConvert does.
			switch ((VariantTypeNum)VariantTypeGenericHelper<TValue, T>.VariantType.TypeNum)
			{
				case VariantTypeNum.Unset:
				case VariantTypeNum.Empty:
				case VariantTypeNum.Sentinal:
					throw new InvalidOperationException();
				case VariantTypeNum.Double:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToDouble(RawValue, ref gotError));
				case VariantTypeNum.Int32:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToInt32(RawValue, ref gotError));
				case VariantTypeNum.String:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToString(RawValue, ref gotError));
				case VariantTypeNum.Boolean:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToBool(RawValue, ref gotError));
				case VariantTypeNum.Guid:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToGuid(RawValue, ref gotError));
				case VariantTypeNum.DateTime:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToDateTime(RawValue, ref gotError));
				case VariantTypeNum.ValueList:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToValueList(RawValue, ref gotError));
				case VariantTypeNum.ByteArray:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToByteArray(RawValue, ref gotError));
				case VariantTypeNum.Decimal:
					return (T)(object)(ValueProxy<TValue>.Proxy.ConvertToDecimal(RawValue, ref gotError));
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		//------------------------------------------//
		//				Converters					//
		//------------------------------------------//
		public double AsDouble
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToDouble); }
		}

		public string AsString
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToString); }
		}

		public int AsInt32
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToInt32); }
		}

		public bool AsBool
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToBool); }
		}

		public Guid AsGuid
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToGuid); }
		}

		public DateTime AsDateTime
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToDateTime); }
		}

		public decimal AsDecimal
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToDecimal); }
		}

		public Byte[] AsByteArray
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToByteArray); }
		}

		public IEnumerable<TValue> AsValueList
		{
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToValueList); }
		}

		public IEnumerable<TSelf> AsVariantList
		{
			// ConvertOrThrow runs when the property is read, so a non-list value throws at once.
			// Select is deferred, however, so each raw element is wrapped into a new TSelf only as
			// the sequence is enumerated.
			get { return ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToValueList).Select(ToRuntimeValue); }
		}

		public AppDefinedValue<TSelf> AsAppDefinedValue
		{
			get
			{
				// The proxy yields an app-defined value over TValue; its type number is kept and
				// only the inner value is rewrapped as TSelf.
				var appDefined = ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToAppDefinedValue);
				return AppDefinedValue.Create(appDefined.AppTypeNum, ToRuntimeValue(appDefined.Value));
			}
		}

		public EnhancedValue<TSelf> AsEnhancedValue
		{
			get
			{
				// The two parts of the raw pair are each rewrapped separately, so the result
				// mirrors the raw pair one to one.
				var enhanced = ConvertOrThrow(ValueProxy<TValue>.Proxy.ConvertToEnhancedValue);
				return EnhancedValue.Create(ToRuntimeValue(enhanced.Value), ToRuntimeValue(enhanced.ExtraData));
			}
		}

		//------------------------------------------//
		//				Test values					//
		//------------------------------------------//
		public VariantType ValueType
		{
			get { return ValueProxy<TValue>.Proxy.GetValueType(RawValue); }
		}

		public bool IsSet
		{
			// IsSet is defined as the negation of the proxy's IsUnset, so the two properties can
			// never disagree.
			get { return !ValueProxy<TValue>.Proxy.IsUnset(RawValue); }
		}

		public bool IsUnset
		{
			get { return ValueProxy<TValue>.Proxy.IsUnset(RawValue); }
		}

		public bool IsSentinal
		{
			get { return ValueProxy<TValue>.Proxy.IsSentinal(RawValue); }
		}

		public bool IsEmpty
		{
			get { return ValueProxy<TValue>.Proxy.IsEmpty(RawValue); }
		}

		public bool IsDouble
		{
			get { return ValueProxy<TValue>.Proxy.IsDouble(RawValue); }
		}

		public bool IsInt32
		{
			get { return ValueProxy<TValue>.Proxy.IsInt32(RawValue); }
		}

		public bool IsString
		{
			get { return ValueProxy<TValue>.Proxy.IsString(RawValue); }
		}

		public bool IsBool
		{
			get { return ValueProxy<TValue>.Proxy.IsBool(RawValue); }
		}

		public bool IsNumeric
		{
			get { return ValueProxy<TValue>.Proxy.IsNumeric(RawValue); }
		}

		public bool IsDateTime
		{
			get { return ValueProxy<TValue>.Proxy.IsDateTime(RawValue); }
		}

		public bool IsGuid
		{
			get { return ValueProxy<TValue>.Proxy.IsGuid(RawValue); }
		}

		public bool IsDecimal
		{
			get { return ValueProxy<TValue>.Proxy.IsDecimal(RawValue); }
		}

		public bool IsValueList
		{
			get { return ValueProxy<TValue>.Proxy.IsValueList(RawValue); }
		}

		public bool IsEnhancedValue
		{
			get { return ValueProxy<TValue>.Proxy.IsEnhancedValue(RawValue); }
		}

		public bool IsAppDefinedValue
		{
			get { return ValueProxy<TValue>.Proxy.IsAppDefinedValue(RawValue); }
		}

		public bool IsByteArray
		{
			get { return ValueProxy<TValue>.Proxy.IsByteArray(RawValue); }
		}

		public bool IsEqualTo(int other)
		{
			// The kind check runs first, so ActualValue<int> is read only when the raw value is an
			// Int32. No cross-kind conversion happens, so a value that fails the proxy's IsInt32
			// test is never equal to an int.
			return ValueProxy<TValue>.Proxy.IsInt32(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<int>(RawValue) == other);
		}

		public bool IsEqualTo(double other)
		{
			return ValueProxy<TValue>.Proxy.IsDouble(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<double>(RawValue) == other);
		}

		public bool IsEqualTo(bool other)
		{
			return ValueProxy<TValue>.Proxy.IsBool(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<bool>(RawValue) == other);
		}

		public bool IsEqualTo(string other)
		{
			return ValueProxy<TValue>.Proxy.IsString(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<string>(RawValue) == other);
		}

		public bool IsEqualTo(Guid other)
		{
			return ValueProxy<TValue>.Proxy.IsGuid(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<Guid>(RawValue) == other);
		}

		public bool IsEqualTo(DateTime other)
		{
			return ValueProxy<TValue>.Proxy.IsDateTime(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<DateTime>(RawValue) == other);
		}

		public bool IsEqualTo(decimal other)
		{
			return ValueProxy<TValue>.Proxy.IsDecimal(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<decimal>(RawValue) == other);
		}

		public bool IsEqualTo(byte[] other)
		{
			return ValueProxy<TValue>.Proxy.IsByteArray(RawValue)
					&& (ValueProxy<TValue>.Proxy.ActualValue<byte[]>(RawValue) == other);
		}

		public TSelf ToRuntimeValue(TValue source)
		{
			// Wraps source in a new TSelf directly, without going through the proxy, so the raw
			// value is stored exactly as given.
			return new TSelf { RawValue = source };
		}

		//------------------------------------------//
		//				Constructors				//
		//------------------------------------------//
		protected VariantBase(TValue value)
		{
			RawValue = value;
		}

		protected void SetValue(TValue value)
		{
			RawValue = value;
		}

		//------------------------------------------//
		//				.NET interface				//
		//------------------------------------------//
		public bool Equals(TSelf other)
		{
			// Equality is decided entirely by the proxy's IsEqualTo on the two raw values, not by
			// reference.
			return ValueProxy<TValue>.Proxy.IsEqualTo(RawValue, other.RawValue);
		}

		public int CompareTo(TSelf other)
		{
			// Ordering uses the shared static Comparer created for this closed generic type.
			return Comparer.Compare(RawValue, other.RawValue);
		}

		public override bool Equals(object obj)
		{
			// Any variant over the same TValue, not only TSelf, compares by raw value. For any
			// other object, the proxy first builds a raw value with CreateFromObject, so Equals(5)
			// compares against the raw value the proxy makes from a boxed int.
			var objAsVariant = obj as IVariantBase<TValue>;
			if (objAsVariant != null)
			{
				return ValueProxy<TValue>.Proxy.IsEqualTo(RawValue, objAsVariant.RawValue);
			}

			return ValueProxy<TValue>.Proxy.IsEqualTo(RawValue, ValueProxy<TValue>.Proxy.CreateFromObject(obj));
		}

		public override int GetHashCode()
		{
			// Hashes the raw value itself, which ties the hash to TValue's own GetHashCode.
			return RawValue.GetHashCode();
		}

		public override string ToString()
		{
			// The text comes from the proxy's debug formatting rather than from AsString.
			return ValueProxy<TValue>.Proxy.ToDebugString(RawValue);
		}
	}
}
