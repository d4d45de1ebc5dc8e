/*
 * Extends the value creator into a full proxy over an opaque value type. Callers can build values,
 * test their kind, convert them back to CLR types, compare them, format them for debugging and
 * dispatch them to a visitor, all without knowing how TValue stores its data.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy
{
	public interface IValueProxy<TValue> : IValueCreator<TValue>
	{
		/// <summary>
		/// Each conversion takes its error flag by reference, so one flag can be passed through a
		/// chain of conversions and checked once afterwards.
		/// </summary>
		double ConvertToDouble(TValue input, ref bool gotError);
		int ConvertToInt32(TValue input, ref bool gotError);
		bool ConvertToBool(TValue input, ref bool gotError);
		string ConvertToString(TValue input, ref bool gotError);
		Guid ConvertToGuid(TValue input, ref bool gotError);
		DateTime ConvertToDateTime(TValue input, ref bool gotError);
		IEnumerable<TValue> ConvertToValueList(TValue input, ref bool gotError);
		EnhancedValue<TValue> ConvertToEnhancedValue(TValue input, ref bool gotError);
		AppDefinedValue<TValue> ConvertToAppDefinedValue(TValue input, ref bool gotError);
		byte[] ConvertToByteArray(TValue input, ref bool gotError);
		decimal ConvertToDecimal(TValue input, ref bool gotError);

		T ActualValue<T>(TValue input);

		VariantType GetValueType(TValue value);

		bool IsUnset(TValue value);
		bool IsEmpty(TValue value);
		bool IsSentinal(TValue value);
		bool IsDouble(TValue value);
		bool IsInt32(TValue value);
		bool IsString(TValue value);
		bool IsBool(TValue value);
		bool IsGuid(TValue value);
		bool IsDateTime(TValue dateTime);
		bool IsValueList(TValue value);
		bool IsEnhancedValue(TValue value);
		bool IsDecimal(TValue value);
		bool IsByteArray(TValue value);
		bool IsAppDefinedValue(TValue value);

		bool IsNumeric(TValue value);

		bool IsEqualTo(TValue value1, TValue value2);
		bool IsNotEqualTo(TValue value1, TValue value2);
		
		string ToDebugString(TValue value);

		/// <summary>
		/// Passes the caller's context and the value to the visitor and returns what the visitor
		/// produces.
		/// </summary>
		TResult Accept<TContext, TResult>(TContext context, TValue value, IValueVisitor<TContext, TValue, TResult> visitor);
	}
}
