/*
 * Extracts parts of runtime values by slice. A string yields characters, a list yields elements,
 * and a date yields its year, month, day, hour, minute and second as positions 1 to 6. The static
 * Slice overloads pack the function context and a slice enumerator into one key-value pair. They
 * then either hand the value to the proxy's Accept, which dispatches back into the matching Visit
 * method, or call the visitor directly. Each Visit reads only the enumerator's Current slice and
 * never advances it. Value kinds without slicing support mostly come back as the unset value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{

	public class SlicerVisitor<TValue> : IRuntimeValueVisitor<KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>>, TValue, TValue> where TValue:class
	{
		/// <summary>
		/// The visitor keeps no instance state, so one shared instance serves every call.
		/// </summary>
		private static readonly IRuntimeValueVisitor<KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>>, TValue, TValue> _singleton = new SlicerVisitor<TValue>();

		public static TValue Slice(IRuntimeFunctionContext<TValue> context, ISlice<TValue> slice, TValue value)
		{
			// The one-element enumerator is advanced once so that Current already holds the slice,
			// because the Visit methods read Current without calling MoveNext themselves.
			var sliceSequence = Enumerable.Repeat(slice, 1).GetEnumerator();
			sliceSequence.MoveNext();
			return RuntimeValueProxy<TValue>.Proxy.Accept(new KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>>(context, sliceSequence), value, _singleton);
		}

		public static TValue Slice(IRuntimeFunctionContext<TValue> context, ISlice<TValue> slice, string value)
		{
			var sliceSequence = Enumerable.Repeat(slice, 1).GetEnumerator();
			sliceSequence.MoveNext();
			return _singleton.Visit(new KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>>(context, sliceSequence), value);
		}

		public static TValue Slice(IRuntimeFunctionContext<TValue> context, IEnumerator<ISlice<TValue>> slices, IEnumerable<TValue> valueList)
		{
			return _singleton.Visit(new KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>>(context, slices), valueList);
		}

		public static TValue Slice(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, IEnumerable<TValue> valueList)
		{
			return _singleton.Visit(contextWithSlices, valueList);
		}

		public static TValue Slice(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, TValue value)
		{
			return RuntimeValueProxy<TValue>.Proxy.Accept(contextWithSlices, value, _singleton);
		}

		/// <summary>
		/// The caller must already have moved the enumerator onto the slice to apply, since only
		/// Current is read.
		/// </summary>
		public static TValue Slice(IRuntimeFunctionContext<TValue> context, IEnumerator<ISlice<TValue>> slices, TValue value)
		{
			return RuntimeValueProxy<TValue>.Proxy.Accept(new KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>>(context, slices), value, _singleton);
		}

		public TValue VisitSpecial(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, VariantTypeNum specialType)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, double value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>>contextWithSlices, int value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		/// <summary>
		/// Positions are 1-based, so every index returned by the slice is reduced by one before
		/// indexing the string. A null Current slice gives the unset value.
		/// </summary>
		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, string value)
		{
			var sliceEnumerator = contextWithSlices.Value;

			if (sliceEnumerator.Current == null)
			{
				return ValueProxy<TValue>.UnsetValue;
			}

			ISlice<TValue> slice = sliceEnumerator.Current;
			var isUnset = false;

			TValue result = default(TValue);

			switch (slice.SliceType(value.Length))
			{
				case SliceType.Simple:
					// For example, on "hello" an index of 2 gives Substring(1, 1), which is "e".
					var index = slice.Index(value.Length, ref isUnset);
					if (!isUnset)
					{
						result = RuntimeValueProxy<TValue>.Proxy.CreateValue(value.Substring(index - 1, 1));
					}

					break;
				case SliceType.SimpleRange:
					// The value returned as endIndex is used as the 1-based start position. On
					// "hello", endIndex 2 and length 3 give Substring(1, 3), which is "ell".
					var endIndex = slice.Range(value.Length, out int length, ref isUnset);
					if (!isUnset)
					{
						result = RuntimeValueProxy<TValue>.Proxy.CreateValue(value.Substring(endIndex - 1, length));
					}
					break;
				// Named elements have no meaning in a string, so the name resolver maps every name
				// to -1. The chosen characters are concatenated into one string rather than a
				// list.
				case SliceType.Set:
					var sb = new StringBuilder();
					foreach (var idx in slice.Indices(value.Length, elementName => -1, ref isUnset))
					{
						if (!isUnset)
						{
							sb.Append(value[idx - 1]);
						}
					}
					result = RuntimeValueProxy<TValue>.Proxy.CreateValue(sb.ToString());
					break;
				// Lambda-based slice types are not applied to strings. The result is a string
				// value holding a message instead.
				default:
					return RuntimeValueProxy<TValue>.Proxy.CreateValue("Lambda Slice Not Supported On Strings");
			}

			// Any step that flagged the slice as unset overrides a partly built result, so the
			// caller sees either a full result or the unset value.
			if (isUnset)
			{
				result = ValueProxy<TValue>.UnsetValue;
			}

			return result;
		}


		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, bool value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, Guid value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue("NotImplementedYet");
		}

		/// <summary>
		/// Maps a 1-based position to a date component, from 1 for year to 6 for second. Any other
		/// position, including the 0 that DateIndex returns for an unknown name, gives the unset
		/// value.
		/// </summary>
		private static TValue DateComponent(int index, DateTime date)
		{
			switch (index)
			{
				case 1:
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(date.Year);
				case 2:
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(date.Month);
				case 3:
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(date.Day);
				case 4:
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(date.Hour);
				case 5:
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(date.Minute);
				case 6:
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(date.Second);
				default:
					return ValueProxy<TValue>.UnsetValue;
			}
		}

		/// <summary>
		/// A date is sliced as a fixed six-element sequence, which is why 6 is passed as the length
		/// throughout.
		/// </summary>
		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices,
			DateTime value)
		{
			var sliceEnumerator = contextWithSlices.Value;

			if (sliceEnumerator.Current == null)
			{
				return ValueProxy<TValue>.UnsetValue;
			}

			ISlice<TValue> slice = sliceEnumerator.Current;
			var isUnset = false;

			TValue result = default(TValue);

			switch (slice.SliceType(6))
			{
				case SliceType.Simple:
					var index = slice.Index(6, ref isUnset);
					if (!isUnset)
					{
						result = DateComponent(index, value);
					}
					break;
				case SliceType.SimpleRange:
				// Ranges and sets both go through Indices with DateIndex as the name resolver, so
				// a slice can name components. For example, "Y" and "month" resolve to positions 1
				// and 2 and yield a two-element list of year and month. The result is always a
				// list, even for a single position.
				case SliceType.Set:
					result = RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(slice.Indices(6, DateIndex, ref isUnset).Select(idx => DateComponent(idx, value)));
					break;
				default:
					// Lambda slices have no meaning for dates and raise an exception here instead
					// of giving the unset value.
					throw new ArgumentOutOfRangeException();
			}

			if (isUnset)
			{
				result = ValueProxy<TValue>.UnsetValue;
			}

			return result;
		}

		/// <summary>
		/// Resolves a component name or its abbreviation to a position. The match is
		/// case-sensitive, so "M" is month and "m" is minute. Unknown names give 0.
		/// </summary>
		private static int DateIndex(string arg)
		{
			switch (arg)
			{
				case "Y":
				case "year":
				case "Year":
					return 1;
				case "M":
				case "month":
				case "Month":
					return 2;
				case "D":
				case "day":
				case "Day":
					return 3;
				case "h":
				case "hour":
				case "Hour":
					return 4;
				case "m":
				case "minute":
				case "Minute":
					return 5;
				case "s":
				case "second":
				case "Second":
				case "seconds":
					return 6;
			}

			return 0;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, EnhancedValue<TValue> value)
		{
			// Slices the wrapped inner value with the same context and slice, so the wrapper has
			// no effect on the result.
			return RuntimeValueProxy<TValue>.Proxy.Accept(contextWithSlices, value.Value, this);
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, AppDefinedValue<TValue> value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		/// <summary>
		/// The list is copied to an array once, so its length, the positional lookups and the
		/// lambda searches all work on one snapshot. A Simple slice returns the element itself,
		/// while ranges and sets return a new list value.
		/// </summary>
		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, IEnumerable<TValue> valueList)
		{
			var sliceEnumerator = contextWithSlices.Value;

			if (sliceEnumerator.Current == null)
			{
				return ValueProxy<TValue>.UnsetValue;
			}

			ISlice<TValue> slice = sliceEnumerator.Current;
			var isUnset = false;

			TValue result = default(TValue);
			TValue[] valueArray;

			switch (slice.SliceType((valueArray = valueList.ToArray()).Length))
			{
				case SliceType.Simple:
					var index = slice.Index(valueArray.Length, ref isUnset);
					if (!isUnset)
					{
						result = valueArray[index - 1];
					}
					break;
				case SliceType.SimpleRange:
					var endIndex = slice.Range(valueArray.Length, out int length, ref isUnset);
					if (!isUnset)
					{
						// Skip and Take use the same 1-based start and length as the string range.
						// On five elements, start 2 and length 3 give elements 2, 3 and 4.
						result = RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(valueArray.Skip(endIndex - 1).Take(length));
					}
					break;
				case SliceType.Set:
					result = RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(slice.Indices(valueArray.Length, elementName => -1, ref isUnset).Select(idx => valueArray[idx - 1]));
					break;
				case SliceType.Lambda:
					// Lambda slices need the runtime context to call the lambda, which is why the
					// context travels in the key of the pair.
					result = FindItem(contextWithSlices.Key, slice.Lambda, valueArray);
					break;
				case SliceType.LambdaSet:
					result = FindItems(contextWithSlices.Key, slice.Lambda, valueArray);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			if (isUnset)
			{
				result = ValueProxy<TValue>.UnsetValue;
			}

			return result;
		}

		/// <summary>
		/// Calls the match lambda on every element and keeps each result that is set. It returns
		/// those results as a list, not the original elements.
		/// </summary>
		private static TValue FindItems(IRuntimeFunctionContext<TValue> context, TValue matchExpression, IEnumerable<TValue> valueArray)
		{
			var set = valueArray.Select(v => LambdaHelper.CallMatch(context, matchExpression, v)).Where(ValueProxy<TValue>.IsSet);
			return ValueProxy<TValue>.Proxy.CreateValueFromList(set);
		}
		/// <summary>
		/// Returns the first set result of testing the criteria lambda against the elements in
		/// order. This is the test's result rather than the element. If no test gives a set result,
		/// the unset value is returned.
		/// </summary>
		private static TValue FindItem(IRuntimeFunctionContext<TValue> context, TValue lambda, IEnumerable<TValue> valueArray)
		{
			foreach (var set in valueArray.Select(v => LambdaHelper.TestCriteria(context, lambda, v)).Where(ValueProxy<TValue>.IsSet))
			{
				return set;
			}
			
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, byte[] value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue("NotImplementedYet");
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, decimal value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, CalcValueError value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, Reference.IReference value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue Visit(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, RuntimeLambda<TValue> value)
		{
			return ValueProxy<TValue>.UnsetValue;
		}

		public TValue VisitReflected(KeyValuePair<IRuntimeFunctionContext<TValue>, IEnumerator<ISlice<TValue>>> contextWithSlices, TValue value)
		{
			// A reflected value is dispatched through the proxy again, so it is sliced according
			// to its actual runtime kind.
			return RuntimeValueProxy<TValue>.Proxy.Accept(contextWithSlices, value, this);
		}
	}
}
