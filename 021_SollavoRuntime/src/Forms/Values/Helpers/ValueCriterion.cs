/*
 * Parses a criterion value into a comparison operator plus an operand or a regular expression,
 * then tests runtime values against it. A string criterion may start with <=, >=, <>, <, =, > or
 * an opening brace for a regex. Any other criterion of a simple type means equality. Numeric
 * operands are held as doubles, and MeetsCriterion converts numeric inputs to double through the
 * calculation context before comparing them with the proxy.
 */
using System;
using System.Text.RegularExpressions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Values.Helpers
{
	public class ValueCriterion<TValue>
		where TValue : class
	{
		/// <summary>
		/// The first seven members must stay in the same order as CriteriaOps, because the matched
		/// index is turned into an operator by position.
		/// </summary>
		private enum Operator
		{
			LessEqualOp = 0,
			GreaterEqualOp,
			NotEqualOp,
			LessOp,
			EqualOp,
			GreaterOp,
			RegEx,
			InvalidOp,
			NoOp
		} ;

		/// <summary>
		/// Two-character operators come before their one-character prefixes, so "&lt;=5" is read as
		/// &lt;= and not as &lt; with operand =5.
		/// </summary>
		private static readonly string[] CriteriaOps = { "<=", ">=", "<>", "<", "=", ">", "{" };

		private Operator Op { get; set; }
		private TValue _value;
		private Regex _regEx;

		public bool BadCriteria
		{
			get { return Op == Operator.InvalidOp; }
		}

		/// <summary>
		/// Without a criterion the object stays invalid, and MeetsCriterion returns false for every
		/// value.
		/// </summary>
		public ValueCriterion()
		{
			Op = Operator.InvalidOp;
		}

		public ValueCriterion(TValue criterion)
		{
			ParseCriterion(criterion);
		}

		private void ParseCriterion(TValue criterion)
		{
			var searchForString = false;
			switch (RuntimeValueProxy<TValue>.Proxy.GetValueType(criterion))
			{
				case (int)VariantTypeNum.Double:
				case (int)VariantTypeNum.Int32:
				case (int)VariantTypeNum.Boolean:
				case (int)VariantTypeNum.Empty:
					Op = Operator.EqualOp;
					_value = criterion;
					break;
				case (int)VariantTypeNum.String:
					Op = Operator.EqualOp;
					searchForString = true;
					break;
				default:
					// Errors, references and any other type give an invalid criterion.
					Op = Operator.InvalidOp;
					return;
			}
			if (!searchForString) return;
			var source = RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(criterion);
			var index = 0;
			var hasOperator = false;
			foreach (var checkOp in CriteriaOps)
			{
				if (source.StartsWith(checkOp))
				{
					// Enum.GetValues returns members sorted by value, which here run from 0
					// upward, so index 0 is LessEqualOp and index 6 is RegEx.
					Op = (Operator)Enum.GetValues(typeof(Operator)).GetValue(index);
					source = source.Substring(checkOp.Length);
					hasOperator = true;
					break;
				}
				index++;
			}
            //  Set the value for everything but a Regex
			if (Op == Operator.RegEx)
			{
				var posValid = false;
				var posIsCaseInsensitive = true;
				// Example: "{^ab}c" leaves the pattern ^ab, matched case-sensitively, while
				// "{^ab}" or "{^ab}i" ignore case.
				if (source.EndsWith("}i", StringComparison.InvariantCultureIgnoreCase))
				{
					posValid = true;
					source = source.Substring(0, source.Length - 2);
				}
				else if (source.EndsWith("}c", StringComparison.InvariantCultureIgnoreCase))
				{
					posValid = true;
					posIsCaseInsensitive = false;
					source = source.Substring(0, source.Length - 2);
				}
				else if (source.EndsWith("}"))
				{
					posValid = true;
					source = source.Substring(0, source.Length - 1);
				}
				if (posValid)
				{
					_regEx = new Regex(source,
														 posIsCaseInsensitive ? RegexOptions.IgnoreCase : RegexOptions.None);
				}
				else
				{
					// Without a closing brace, the whole text, brace included, is compared for
					// equality as a user entry.
					Op = Operator.EqualOp;
					hasOperator = false;
				}
			}
			// A plain string criterion with no operator is read as a user entry, as the text
			// after "=" is, so "12" matches the number 12 and "abc" the text abc.
			if (hasOperator && Op != Operator.RegEx)
			{
				_value = ValueConverterHelper<TValue>.CreateValueFromUserEntry(source);
			}
			else if (Op != Operator.RegEx)
			{
				_value = ValueConverterHelper<TValue>.CreateValueFromUserEntry(RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(criterion));
			}
            //  If the value is an int32 change it to a double - the comparison will be OpDouble
			if (RuntimeValueProxy<TValue>.Proxy.IsInt32(_value))
			{
				// Example: ">=10" stores operator >= with the operand 10 held as the double 10.0.
				_value = RuntimeValueProxy<TValue>.Proxy.CreateValue((double)RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(_value));
			}
		}

		public bool MeetsCriterion(ICanResolveReferences<TValue> calculationContext, TValue value)
		{
			if (Op == Operator.InvalidOp) return false;
			bool isError;
			if (Op == Operator.RegEx)
			{
				isError = false;
				var convertedCalcValue =
						 calculationContext.ResolveAndConvertToString(value, ref isError);
				if (isError) throw new InvalidOperationException("Could not convert value to string?");
				return _regEx.Match(convertedCalcValue).Success;
			}
			// An empty input matches only a <> criterion whose operand is not itself empty.
			if (RuntimeValueProxy<TValue>.Proxy.IsEmpty(value))
			{
				if (Op != Operator.NotEqualOp) return false;
				return !RuntimeValueProxy<TValue>.Proxy.IsEmpty(_value);
			}
            //  Verify that the caller didn't send a value with type double/int and the 
            //  criterion being compared against is a double - IRuntime does not worry about
            //  this so it is incumbent of all calculation engines derived from IRuntime to
            //  handle this otherwise the comparison will fail
			if (RuntimeValueProxy<TValue>.Proxy.IsDouble(_value) && RuntimeValueProxy<TValue>.Proxy.IsNumeric(value))
			{
				isError = false;
				var dblValue = calculationContext.ResolveAndConvertToDouble(value, ref isError);
				var converted = RuntimeValueProxy<TValue>.Proxy.CreateValue(dblValue);
				if (!isError)
				{
					value = converted;
				}
			}
			// After conversion, values of different types never compare, so only <> succeeds;
			// ">=10" is therefore false for the text 12.
			if (RuntimeValueProxy<TValue>.Proxy.GetValueType(_value) != RuntimeValueProxy<TValue>.Proxy.GetValueType(value))
			{
				if (Op != Operator.NotEqualOp) return false;
				return true;
			}
			// The sign of the proxy comparison of input against operand decides the result; for
			// example, 12.0 against 10.0 is positive, so >= holds.
			var returnValue = RuntimeValueProxy<TValue>.Proxy.Compare(value, _value);
			switch (Op)
			{
				case Operator.LessEqualOp:
					return returnValue <= 0;
				case Operator.GreaterEqualOp:
					return returnValue >= 0;
				case Operator.NotEqualOp:
					return returnValue != 0;
				case Operator.LessOp:
					return returnValue < 0;
				case Operator.EqualOp:
					return returnValue == 0;
				case Operator.GreaterOp:
					return returnValue > 0;
			}
			throw new InvalidOperationException("Unexpected operator in ValueCriterion");
		}
	}
}
