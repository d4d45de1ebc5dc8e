/*
 * Lists the numbered value kinds and declares a visitor that receives a value's payload through a
 * typed Visit overload, with a context and result type chosen by the caller.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy
{
	public enum VariantTypeNum
	{
		Unknown = 0,
		Unset = 1,
		Empty = 2,
		Double = 3,
		Int32 = 4,
		String = 5,
		Boolean = 6,
		Guid = 7,
		DateTime = 8,
		ValueList = 9,
		ByteArray = 11,
		Decimal = 12,
		EnhancedValue = 13,
		Sentinal = 14,
		AppDefined = 15
	};

	public interface IValueVisitor<in TContext, TValue, out TResult>
	{
		/// <summary>
		/// Receives a kind number instead of a payload, which suits kinds with no Visit overload,
		/// such as Unset, Empty and Sentinal.
		/// </summary>
		TResult VisitSpecial(TContext context, VariantTypeNum specialType);
		TResult Visit(TContext context, double value);
		TResult Visit(TContext context, int value);
		TResult Visit(TContext context, string value);
		TResult Visit(TContext context, bool value);
		TResult Visit(TContext context, Guid value);
		TResult Visit(TContext context, DateTime value);
		TResult Visit(TContext context, EnhancedValue<TValue> value);
		TResult Visit(TContext context, AppDefinedValue<TValue> value);
		TResult Visit(TContext context, IEnumerable<TValue> valueList);
		TResult Visit(TContext context, byte[] value);
		TResult Visit(TContext context, decimal value);
	}
}
