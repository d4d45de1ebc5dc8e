/*
 * Declares factories for values of one value type: one yields fixed constants such as empty,
 * unset, true, false and zeros, and the other builds a value from each supported CLR type, from a
 * wrapper, or from a list of values.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy
{
	/// <summary>
	/// Covariant in TValue, so traits for a derived value type can stand in for traits of a base
	/// one.
	/// </summary>
	public interface IValueCreatorTraits<out TValue>
	{
		TValue CreateEmptyString();
		TValue CreateEmptyValue();
		TValue CreateUnsetValue();
		TValue CreateSentinalValue();
		TValue CreateTrueValue();
		TValue CreateFalseValue();
		TValue CreateDoubleZeroValue();
		TValue CreateIntegerZeroValue();
	}

	public interface IValueCreator<TValue>
	{
		TValue CreateEmptyValue();
		TValue CreateUnsetValue();
		TValue CreateSentinalValue();
		TValue CreateValue(double value);
		TValue CreateValue(int value);
		TValue CreateValue(bool value);
		TValue CreateValue(string value);
		TValue CreateValue(Guid value);
		TValue CreateValue(DateTime value);
		TValue CreateValue(decimal value);
		TValue CreateValue(byte[] value);
		TValue CreateValue(EnhancedValue<TValue> pair);
		TValue CreateValue(AppDefinedValue<TValue> value);
		TValue CreateValueFromList(IEnumerable<TValue> list);
	}
}
