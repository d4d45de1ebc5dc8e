/*
 * Converts between text a user types and runtime values of TValue, and compares a runtime value
 * with a plain .NET object. It reaches the values only through the shared RuntimeValueProxy for
 * TValue. CreateValueFromUserEntry tries error names, integer, double, strict boolean and finally
 * plain text, in that order, while CreateUserEntryFromValue goes the other way for each value
 * type. The regular expressions are compiled once for each TValue and shared by all calls.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Unparser;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Values.Helpers
{
	/// <summary>
	/// Functions that transcend calc engines.
	/// </summary>
	public static class ValueConverterHelper<TValue>
		where TValue : class
	{
		private static readonly Regex _isInteger = new Regex(@"^(\+|-)?\d+$", RegexOptions.Compiled);
		/// <summary>
		/// Accepts an optional sign and digits with an optional fractional part; forms such as
		/// "1.", ".5" or "1e5" do not match.
		/// </summary>
		private static readonly Regex _isDouble = new Regex(@"^(\+|-)?\d+(\.\d+)?$", RegexOptions.Compiled);
		/// <summary>
		/// Matches 1, t, tru or true in any case, and the false pattern likewise matches 0, f, fals
		/// or false. Only the non-strict branch of StringToBoolean uses them.
		/// </summary>
		private static readonly Regex _isBooleanTrue = new Regex(@"^(1|t|true?)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private static readonly Regex _isBooleanFalse = new Regex(@"^(0|f|false?)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		public static bool StringToCalcValueError(string value, out CalcValueError result)
		{
			// Only these three names are recognised, ignoring case. On failure result is still set
			// to InvalidValue, so callers must check the return value.
			if (value.Equals("#Value", StringComparison.InvariantCultureIgnoreCase))
			{
				result = CalcValueError.InvalidValue;
				return true;
			}
			if (value.Equals("#Name", StringComparison.InvariantCultureIgnoreCase))
			{
				result = CalcValueError.InvalidName;
				return true;
			}
			if (value.Equals("#Ref", StringComparison.InvariantCultureIgnoreCase))
			{
				result = CalcValueError.InvalidReference;
				return true;
			}
			result = CalcValueError.InvalidValue;
			return false;
		}

		public static bool StringToBoolean(string value, bool strict, out bool result)
		{
			// Strict mode accepts just the words true and false in any case; non-strict mode also
			// takes the short forms and 1 or 0.
			if (strict)
			{
				if (value.Equals("true", StringComparison.InvariantCultureIgnoreCase))
				{
					result = true;
					return true;
				}
				if (value.Equals("false", StringComparison.InvariantCultureIgnoreCase))
				{
					result = false;
					return true;
				}
			}
			else
			{
				if (_isBooleanTrue.IsMatch(value))
				{
					result = true;
					return true;
				}
				if (_isBooleanFalse.IsMatch(value))
				{
					result = false;
					return true;
				}
			}
			result = false;
			return false;
		}

		public static bool IsEqualTo(TValue value, object obj, IRuntimeValueProxy<TValue> valueProxy)
		{
			// obj must not be null, since its runtime type picks the branch. A match needs the
			// same kind on both sides, so an Int32 value of 3 does not equal the double 3.0.
			switch (Type.GetTypeCode(obj.GetType()))
			{
				case TypeCode.Boolean:
					return RuntimeValueProxy<TValue>.Proxy.IsBool(value) && RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(value) == (bool)obj;
				case TypeCode.Int32:
					return RuntimeValueProxy<TValue>.Proxy.IsInt32(value) && RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(value) == (int)obj;
				case TypeCode.Double:
					return RuntimeValueProxy<TValue>.Proxy.IsDouble(value) && RuntimeValueProxy<TValue>.Proxy.ActualValue<double>(value) == (double)obj;
				case TypeCode.String:
					return RuntimeValueProxy<TValue>.Proxy.IsString(value) && RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value) == (string)obj;
			}
			if (obj is CalcValueError)
			{
				return RuntimeValueProxy<TValue>.Proxy.IsError(value) && RuntimeValueProxy<TValue>.Proxy.ActualValue<CalcValueError>(value) == (CalcValueError)obj;
			}
			// Any other object counts only if it is itself a TValue, and the proxy then compares
			// the two.
			return obj is TValue && RuntimeValueProxy<TValue>.Proxy.IsEqualTo(value, (TValue)obj);
		}

		public static string CreateUserEntryFromValue(TValue value, IRuntimeValueProxy<TValue> valueProxy)
		{
			switch (RuntimeValueProxy<TValue>.Proxy.GetValueType(value))
			{
				case (int)VariantTypeNum.Double:
					return RuntimeValueProxy<TValue>.Proxy.ActualValue<double>(value).ToString();
				case (int)VariantTypeNum.Int32:
					return RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(value).ToString();
				case (int)VariantTypeNum.String:
					return RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value);
				case (int)VariantTypeNum.Boolean:
					return RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(value) ? "TRUE" : "FALSE";
				case (int)RuntimeVariantTypeNum.Error:
					return ValueUnparser.CalcValueErrorToString(RuntimeValueProxy<TValue>.Proxy.ActualValue<CalcValueError>(value));
				case (int)VariantTypeNum.Empty:
					return String.Empty;
				case (int)RuntimeVariantTypeNum.Reference:
					// Reference values have no text form here and are rejected; unlisted types
					// raise ArgumentOutOfRangeException.
					throw new InvalidOperationException("Cannot convert reference value to user entry string");
				default:
					throw new ArgumentOutOfRangeException("value", "CreateUserEntryFromValue does not handle this value type");
			}
		}

		public static TValue CreateValueFromUserEntry(string value)
		{
			// Null or empty text becomes the empty value.
			if (string.IsNullOrEmpty(value))
			{
				return RuntimeValueProxy<TValue>.Proxy.CreateEmptyValue();
			}
			CalcValueError runtimeError;
			if (StringToCalcValueError(value, out runtimeError))
			{
				return RuntimeValueProxy<TValue>.Proxy.CreateValue(runtimeError);
			}
			int intValue;
			if (_isInteger.IsMatch(value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
			{
				// Digit strings that exceed Int32 still match the integer pattern, but fail to
				// parse here and so fall through to double.
				return RuntimeValueProxy<TValue>.Proxy.CreateValue(intValue);
			}
			// Example: "-2.50" becomes the double -2.5, while "1e5" matches neither number pattern
			// and, not being true or false, ends up as the text 1e5.
			if (_isDouble.IsMatch(value))
			{
				return RuntimeValueProxy<TValue>.Proxy.CreateValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			}
			bool isBoolSetter;
			// Strict mode is used, so TRUE becomes a boolean but "t" stays text; "1" never gets
			// here because it was already taken as an integer.
			if (StringToBoolean(value, true, out isBoolSetter))
			{
				return RuntimeValueProxy<TValue>.Proxy.CreateValue(isBoolSetter);
			}
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
		}
	}
}
