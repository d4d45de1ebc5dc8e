/*
 * Wraps one CalcValue raw value as a RuntimeValue and offers the ways to build, inspect, convert,
 * visit and serialize it. Constructors, implicit conversions and the Create methods turn their
 * argument into a raw value through RuntimeValueProxy<CalcValue>.Proxy, unwrapping the
 * RuntimeValue parts of composite arguments to their raw values. Conversion to or from another raw
 * value type goes through a RuntimeDuplicatingVisitor, which is skipped when the types already
 * match. Visiting wraps the caller's visitor in RuntimeVariantToRuntimeValueVisitorAdapter, and
 * the stream methods pack and unpack the raw value in a binary form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Packing;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Implementation;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Values.Proxy.Implementation;
using Sollavo.Runtime.Values.Proxy.Packing;

namespace Sollavo.Runtime.Values
{
	public class RuntimeValue : VariantBase<RuntimeValue,CalcValue>
	{
		/// <summary>
		/// This field is static but assigned only by the parameterless constructor. The static
		/// constructor's object initializers run that constructor, so the field is set before any
		/// static member such as From&lt;T&gt; can run. Each later parameterless construction
		/// replaces it with a new visitor.
		/// </summary>
		private static IRuntimeVariantVisitor<UnusedType,CalcValue> _createVisitor;
		/// <summary>
		/// Starts with a null raw value; FromRawValue and the other factories set RawValue in an
		/// object initializer right afterwards.
		/// </summary>
		public RuntimeValue() : base(null)
		{
			_createVisitor = new RuntimeValueCreateVisitor<CalcValue>();
		}

		/// <summary>
		/// Takes the Variant's raw value as is, without going through the proxy.
		/// </summary>
		public RuntimeValue(Variant value) : base(value.RawValue)
		{
		}

		#region Overrides of VariantBase

		/// <summary>
		/// Builds each error singleton around the proxy's matching raw error value, then installs a
		/// comparer over CalcValue.
		/// </summary>
		static RuntimeValue()
		{
			RuntimeErrorInvalidName = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorInvalidName
			};
			RuntimeErrorInvalidReference = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorInvalidReference
			};
			RuntimeErrorInvalidValue = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorInvalidValue
			};
			RuntimeErrorNull = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorNull
			};
			RuntimeErrorDivideByZero = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorDivideByZero
			};
			RuntimeErrorNotImplemented = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorNotImplemented
			};
			RuntimeErrorParseError = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorParseError
			};
			RuntimeErrorInvalidNumber = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorInvalidNumber
			};
			RuntimeErrorNaN = new RuntimeValue
			{
				RawValue = RuntimeValueProxy<CalcValue>.RuntimeErrorNaN
			};
			Comparer = new RuntimeValueComparer<CalcValue,CalcValue>();
		}

		public static RuntimeValue RuntimeErrorInvalidName { get; private set; }
		public static RuntimeValue RuntimeErrorInvalidReference { get; private set; }
		public static RuntimeValue RuntimeErrorInvalidValue { get; private set; }
		public static RuntimeValue RuntimeErrorNull { get; private set; }
		public static RuntimeValue RuntimeErrorDivideByZero { get; private set; }
		public static RuntimeValue RuntimeErrorInvalidNumber { get; private set; }
		public static RuntimeValue RuntimeErrorNotImplemented { get; private set; }
		public static RuntimeValue RuntimeErrorParseError { get; private set; }
		public static RuntimeValue RuntimeErrorNaN { get; private set; }

		// The forms runtime's names for the special values.
		public static RuntimeValue Unset { get { return UnsetValue; } }
		public static RuntimeValue Empty { get { return EmptyValue; } }
		public static RuntimeValue StickyEmpty { get { return SentinalValue; } }

		/// <summary>
		/// Wraps the raw value with no conversion or check, so the caller's CalcValue becomes this
		/// value's raw value.
		/// </summary>
		public static RuntimeValue FromRawValue(CalcValue value)
		{
			return new RuntimeValue { RawValue = value };
		}

		/// <summary>
		/// The converter walks the source value and calls back into the shared create visitor,
		/// which builds the CalcValue through the proxy; the result is wrapped as is.
		/// </summary>
		public static RuntimeValue From<T>(IRuntimeValueDispatcher<T,CalcValue> converter,T value)
		{
			return new RuntimeValue { RawValue = converter.Dispatch(UnusedType.UnusedValue, _createVisitor, value) };
		}


		public RuntimeValue(double value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(int value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(string value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(bool value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(Guid value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(DateTime value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(decimal value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(byte[] value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		/// <summary>
		/// Each element contributes its own raw value. The query is lazy, so elements are read only
		/// when the proxy enumerates the list.
		/// </summary>
		public RuntimeValue(IEnumerable<RuntimeValue> list) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValueFromList(from RuntimeValue v in list select v.RawValue))
		{
		}
		public RuntimeValue(EnhancedValue<RuntimeValue> value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(new EnhancedValue<CalcValue>(value.Value.RawValue,value.ExtraData.RawValue)))
		{
		}
		public RuntimeValue(AppDefinedValue<RuntimeValue> value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(new AppDefinedValue<CalcValue>(value.AppTypeNum,value.Value.RawValue)))
		{
		}
		public RuntimeValue(CalcValueError value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}
		public RuntimeValue(IReference value) : base(RuntimeValueProxy<CalcValue>.Proxy.CreateValue(value))
		{
		}

		public CalcValue ToRawValue()
		{
			return RawValue;
		}

		/// <summary>
		/// With TDstValue of CalcValue the stored raw value itself is returned, the same as
		/// ToRawValue(). Any other type gets a new value, rebuilt by a duplicating visitor walking
		/// the raw value.
		/// </summary>
		public TDstValue ToRawValue<TDstValue>() where TDstValue:class
		{
			if (typeof (TDstValue) == typeof (CalcValue))
			{
				return (TDstValue) (object)RawValue;		// Shortcut if types are the same
			}
			var duplicator = new RuntimeDuplicatingVisitor<CalcValue, TDstValue>();
			return RuntimeValueProxy<CalcValue>.Proxy.Accept(UnusedType.UnusedValue, RawValue, duplicator);
		}

		/// <summary>
		/// Mirrors ToRawValue&lt;TDstValue&gt;: a CalcValue source is wrapped directly, while any
		/// other source type is rebuilt as a CalcValue by a duplicating visitor before wrapping.
		/// </summary>
		public static RuntimeValue FromRawValue<TSrcValue>(TSrcValue variant) where TSrcValue:class 
		{
			if (typeof(TSrcValue) == typeof (CalcValue))
			{
				return new RuntimeValue{RawValue = variant as CalcValue}; // Shortcut if types are the same.
			}

			var duplicator = new RuntimeDuplicatingVisitor<TSrcValue,CalcValue>();
			var result = RuntimeValueProxy<TSrcValue>.Accept(UnusedType.UnusedValue, variant, duplicator);
			return new RuntimeValue { RawValue = result };
		}

		

		/// <summary>
		/// No implicit conversion is given for IReference or IEnumerable&lt;RuntimeValue&gt;, since
		/// C# forbids user-defined conversions from interface types; those go through Create or a
		/// constructor.
		/// </summary>
		public static implicit operator RuntimeValue(Variant value)
		{
			return new RuntimeValue(value);
		}

		public static implicit operator RuntimeValue(double value)
		{
			return new RuntimeValue(value);
		}

		public static implicit operator RuntimeValue(int value)
		{
			return new RuntimeValue(value);
		}

		public static implicit operator RuntimeValue(string value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(bool value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(Guid value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(byte[] value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(decimal value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(DateTime value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(EnhancedValue<RuntimeValue> value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(AppDefinedValue<RuntimeValue> value)
		{
			return new RuntimeValue(value);
		}
		public static implicit operator RuntimeValue(CalcValueError value)
		{
			return new RuntimeValue(value);
		}


		public static RuntimeValue Create(Variant value)
		{
			return new RuntimeValue(value);
		}

		public static RuntimeValue Create(double value)
		{
			return new RuntimeValue(value);
		}

		public static RuntimeValue Create(int value)
		{
			return new RuntimeValue(value);
		}

		public static RuntimeValue Create(string value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(bool value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(Guid value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(DateTime value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(decimal value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(byte[] value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(IEnumerable<RuntimeValue> list)
		{
			return new RuntimeValue(list);
		}

		/// <summary>
		/// Leaves it to the proxy to turn an arbitrary object into a raw value, and wraps whatever
		/// the proxy returns.
		/// </summary>
		public static RuntimeValue CreateFromObject(object value)
		{
			return new RuntimeValue{RawValue=RuntimeValueProxy<CalcValue>.Proxy.CreateFromObject(value)};
		}
		public static RuntimeValue Create(CalcValueError value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(IReference value)
		{
			return new RuntimeValue(value);
		}
		public static RuntimeValue Create(EnhancedValue<RuntimeValue> value)
		{
			return new RuntimeValue(value);
		}

		public static RuntimeValue Create(AppDefinedValue<RuntimeValue> value)
		{
			return new RuntimeValue(value);
		}

		/// <summary>
		/// Tags the value with the app type number id before wrapping; CreateEnhancedValue below
		/// pairs a value with its extra data in the same way.
		/// </summary>
		public static RuntimeValue CreateAppDefinedValue(int id, RuntimeValue value)
		{
			return new RuntimeValue(AppDefinedValue.Create(id, value));
		}

		public static RuntimeValue CreateEnhancedValue(RuntimeValue value, RuntimeValue extraData)
		{
			return new RuntimeValue(EnhancedValue.Create(value, extraData));
		}

		/// <summary>
		/// These kind checks each ask the proxy about the stored raw value.
		/// </summary>
		public bool IsLambda
		{
			get { return RuntimeValueProxy<CalcValue>.Proxy.IsLambda(RawValue); }
		}

		public bool IsTable
		{
			get { return RuntimeValueProxy<CalcValue>.Proxy.IsCellDataArray(RawValue); }
		}
		public bool IsError
		{
			get { return RuntimeValueProxy<CalcValue>.Proxy.IsError(RawValue); }
		}
		public bool IsReference
		{
			get { return RuntimeValueProxy<CalcValue>.Proxy.IsReference(RawValue); }
		}
		/// <summary>
		/// Both As properties pass the proxy's converter to the base class's ConvertOrThrow instead
		/// of reading the value directly.
		/// </summary>
		public CalcValueError AsError
		{
			get { return ConvertOrThrow<CalcValueError>(RuntimeValueProxy<CalcValue>.ConvertToCalcValueError); }
		}

		public IReference AsReference
		{
			get { return ConvertOrThrow<IReference>(RuntimeValueProxy<CalcValue>.ConvertToReference); }
		}

		public T AsGeneric<T>()
		{
			// The case is chosen by the type number that RuntimeVariantTypeGenericHelper gives for
			// T, not by the kind actually stored. If it gives Double for T = double, the AsDouble
			// result is boxed to object and unboxed to double, which succeeds only because the two
			// types match.
			switch (RuntimeVariantTypeGenericHelper<CalcValue,T>.VariantType)
			{
				// Unset, Empty and Sentinal hold no value of any type, so none can be returned for
				// them.
				case (int)VariantTypeNum.Unset:			throw new InvalidOperationException();
				case (int)VariantTypeNum.Empty:				throw new InvalidOperationException();
				case (int)VariantTypeNum.Sentinal:				throw new InvalidOperationException();
				case (int)VariantTypeNum.Double:				return (T)(object)AsDouble;
				case (int)VariantTypeNum.Int32:				return (T)(object)AsInt32;
				case (int)VariantTypeNum.String:				return (T)(object)AsString;
				case (int)VariantTypeNum.Boolean:				return (T)(object)AsBool;
				case (int)VariantTypeNum.Guid:				return (T)(object)AsGuid;
				case (int)VariantTypeNum.DateTime:			return (T)(object)AsDateTime;
				case (int)VariantTypeNum.ValueList:			return (T)(object)AsValueList;
				case (int)VariantTypeNum.ByteArray:			return (T)(object)AsByteArray;
				case (int)VariantTypeNum.Decimal:			return (T)(object)AsDecimal;

				// These kinds have no typed As property used here, so the proxy extracts the value
				// as T itself.
				case (int)RuntimeVariantTypeNum.Error:
				case (int)RuntimeVariantTypeNum.Reference:
				case (int)RuntimeVariantTypeNum.Lambda:
				case (int)RuntimeVariantTypeNum.CellDataArray:
				case (int)VariantTypeNum.EnhancedValue:
				case (int)VariantTypeNum.AppDefined:
				{
					var sproxy = RuntimeValueProxy<CalcValue>.Proxy;
					return sproxy.ActualValue<T>(RawValue);
				}
				// Any type number without a case throws ArgumentOutOfRangeException.
				default:
					throw new ArgumentOutOfRangeException();
			}

		}


		#endregion

		/// <summary>
		/// The adapter turns the proxy's raw CalcValue callbacks into RuntimeValue ones for the
		/// caller's visitor. A new adapter is made on each call, and lambdas reach the visitor as
		/// the string "#Lambda".
		/// </summary>
		public TResult Accept<TContext,TResult>(TContext context, IRuntimeVariantVisitor<TContext,TResult> visitor)
		{
			return RuntimeValueProxy<CalcValue>.Proxy.Accept(context,RawValue,new RuntimeVariantToRuntimeValueVisitorAdapter<TContext,CalcValue,TResult>(visitor));
		}

		public override string ToString()
		{
			return RuntimeValueProxy<CalcValue>.Proxy.ToDebugString(RawValue);
		}

		/// <summary>
		/// Disposing the writer at the end of the using block leaves the caller's stream open.
		/// </summary>
		public void WriteToStream(Stream stream)
		{
			using (var writer = new StreamBinaryWriter(stream))
			{
				var visitor = new RuntimePackedWriterVisitor<CalcValue>();
				// The packed visitor writes the raw value through the writer, and Flush runs
				// before disposal so that everything written reaches the stream.
				RuntimeValueProxy<CalcValue>.Accept(writer, RawValue, visitor);
				writer.Flush();
			}
		}

		public void SaveToFile(string filename)
		{
			// FileMode.Create makes the file or truncates an existing one. Because WriteToStream
			// leaves the stream open, this using block is what closes the file.
			using (var stream = new FileStream(filename, FileMode.Create))
			{
				WriteToStream(stream);
			}
		}

		/// <summary>
		/// Reads one packed value in the format WriteToStream produces. Disposing the reader leaves
		/// the caller's stream open.
		/// </summary>
		public static RuntimeValue ReadFromStream(Stream stream)
		{
			using (var reader = new StreamBinaryReader(stream))
			{
				// The unpacked CalcValue is wrapped directly with no conversion.
				var value = reader.UnpackRuntimeValue<CalcValue>();
				return FromRawValue(value);
			}
		}

		public static RuntimeValue LoadFromFile(string filename)
		{
			// The file is opened read-only with FileMode.Open, so a missing file throws rather
			// than being created; the using block closes it after ReadFromStream returns.
			using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				return ReadFromStream(stream);
			}
		}
	}
}
