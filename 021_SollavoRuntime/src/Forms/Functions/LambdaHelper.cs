/*
 * Static helpers that evaluate the runtime's callable values: lambdas, app-defined regular
 * expressions, format strings, type codes, match expressions, and lists of match expressions.
 * CallLambda, CallMatch and TestCriteria are the entry points, and TestCriteria and ApplyAction
 * call each other recursively to handle nested match rules. A criterion either yields the value
 * that passed the test, or it yields the unset value; an action then transforms that value.
 * CallIndexer chains slices over a value, and LambdaSlice is the slice form that carries a lambda
 * instead of positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Models.Common;

namespace Sollavo.Runtime.Forms.Functions
{
    public static class LambdaHelper
    {
        /// <summary>
        /// With exactly one argument, the call goes through ApplyAction, so non-lambda callables
        /// such as regexes, format strings and match lists also work, and any other value comes
        /// back unchanged as a constant. With any other argument count, only a true lambda can be
        /// called; everything else yields an InvalidValue error.
        /// </summary>
        public static TValue CallLambda<TValue>(IRuntimeFunctionContext<TValue> context, TValue lambda, params TValue[] arguments) where TValue : class
        {
            var argCount = arguments.Length;
            if (argCount == 1)
            {
                return ApplyAction(context, lambda, arguments[0]);
            }
            else if (RuntimeValueProxy<TValue>.Proxy.IsLambda(lambda))
            {
                var runtimeLambda = RuntimeValueProxy<TValue>.Proxy.ActualValue<RuntimeLambda<TValue>>(lambda);
                return runtimeLambda.Call(context, arguments.Length, arguments);
            }
            else
            {
                return context.CreateValue(CalcValueError.InvalidValue);
            }
        }

        /// <summary>
        /// The visitor walks the argument's runtime value and produces the formatted result, which
        /// is then wrapped as a new runtime value.
        /// </summary>
        private static TValue ApplyFormatString<TValue>(IRuntimeFunctionContext<TValue> context, TValue argument, string format) where TValue : class
        {
            var visitor = new FormattingVisitor<TValue>(format);
            return context.CreateValue(RuntimeValueProxy<TValue>.Proxy.Accept(context, argument, visitor));
        }

        /// <summary>
        /// Returns true when the value can be executed as an action or criterion, and sets isMatch
        /// only for a list whose first item is a match expression. A single lambda, regex, format
        /// string or match expression returns true with isMatch false. Other app-defined kinds,
        /// such as type codes, return false.
        /// </summary>
        public static bool IsExecutableExpression<TValue>(TValue value, out bool isMatch) where TValue : class
        {
            if (RuntimeValueProxy<TValue>.Proxy.IsLambda(value))
            {
                isMatch = false;
                return true;
            }
            if (RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(value))
            {
                var appDefValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(value);
                switch (appDefValue.AppTypeNum)
                {
                    case RuntimeAppDefinedValue.RegularExpression:
                    case  RuntimeAppDefinedValue.FormatString:
                        isMatch = false;
                        return true;
                    case RuntimeAppDefinedValue.MatchExpression:
                        isMatch = false;
                        return true;
                }
                isMatch = false;
                return false;
            }
            if(IsMatchList(value))
            {
                isMatch = true;
                return true;
            }
            isMatch = false;
            return false;
        }

        /// <summary>
        /// Accepts either a single match expression or a list of them, and returns the result of
        /// the first rule whose criteria pass and whose action yields something other than unset.
        /// If no rule succeeds, the result is unset.
        /// </summary>
        public static TValue CallMatch<TValue>(IRuntimeFunctionContext<TValue> context, TValue matchOrList, TValue argument) where TValue : class
        {
            IEnumerable<TValue> rulesListValue;
            if (RuntimeValueProxy<TValue>.Proxy.IsValueList(matchOrList))
            {
                rulesListValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(matchOrList);
            }
            else
            {
                rulesListValue = new[] { matchOrList };
            }
            // Every entry is validated before any rule runs, so a list that contains one non-match
            // item fails as a whole without running any actions.
            foreach (var match in rulesListValue)
            {
                if (!RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(match))
                {
                    return context.CreateValue(CalcValueError.InvalidValue);
                }

                var matchValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(match);
                if (matchValue.AppTypeNum != RuntimeAppDefinedValue.MatchExpression)
                {
                    return context.CreateValue(CalcValueError.InvalidValue);
                }

            }

            foreach (var match in rulesListValue)
            {
                var matchValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(match);
                // A match expression wraps an EnhancedValue: ExtraData holds the criteria and
                // Value holds the action.
                var matchDataValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<EnhancedValue<TValue>>(matchValue.Value);
                var criteria = matchDataValue.ExtraData;
                var action = matchDataValue.Value;
                var testResult = TestCriteria(context, criteria, argument);
                // The action receives the value returned by the criteria rather than the original
                // argument, so a regex or lambda criterion can hand a transformed value to the
                // action.
                if (!ValueProxy<TValue>.IsUnset(testResult))
                {
                    var result = ApplyAction(context, action, testResult);
                    if (!ValueProxy<TValue>.IsUnset(result))
                        return result;
                }
            }
            return ValueProxy<TValue>.UnsetValue;
        }

        /// <summary>
        /// Both sides are deeply resolved first, so references are compared and tested by their
        /// final values. On success the result is the passing value (or a value the criterion
        /// transformed); on failure it is unset. Error values can also pass through unchanged.
        /// </summary>
        public static TValue TestCriteria<TValue>(IRuntimeFunctionContext<TValue> context, TValue criteria, TValue value) where TValue : class
        {
            value = context.DeepResolveToValue(value);
            criteria = context.DeepResolveToValue(criteria);

            TValue result;
            if (RuntimeValueProxy<TValue>.Proxy.IsLambda(criteria))
            {
                bool gotError = false;
                bool calcLambda = true;
                var lambda = RuntimeValueProxy<TValue>.Proxy.ActualValue<RuntimeLambda<TValue>>(criteria);
                // For a match lambda, the first declared argument is a type code, and the lambda
                // body runs only if the value has that type. If the type does not match, the
                // result is unset.
                if (lambda.IsMatchLambda)
                {
                    var typeCode = lambda.Arguments[0];
                    calcLambda = RuntimeValueProxy<TValue>.Proxy.MatchesTypeCodeString(value, typeCode, ref gotError);
                }
                if (calcLambda)
                {
                    result = lambda.Call(context, 1, new[] { value }.ToList());
                    // A boolean lambda result works as a pass/fail test: true yields the original
                    // value and false yields unset. A non-boolean result is returned as the
                    // transformed value.
                    if (RuntimeValueProxy<TValue>.Proxy.IsBool(result))
                    {
                        if (RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(result))
                            result = value;
                        else
                            result = ValueProxy<TValue>.UnsetValue;
                    }
                }
                else
                {
                    result = ValueProxy<TValue>.UnsetValue;
                }
            }
            else if (RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(criteria))
            {
                var appDefValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(criteria);
                bool gotError = false;
                switch (appDefValue.AppTypeNum)
                {
                    case RuntimeAppDefinedValue.RegularExpression:
                        result = EvaluateRegularExpression(context, appDefValue, value);
                        // A non-boolean result, such as an error or an unset value from a failed
                        // match, is returned as it is.
                        if (!RuntimeValueProxy<TValue>.Proxy.IsBool(result))
                            break;
                        if (RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(result))
                            result = value;
                        else
                            result = ValueProxy<TValue>.UnsetValue;
                        break;
                    case RuntimeAppDefinedValue.TypeCode:
                        var typeCode = context.ResolveToString(appDefValue.Value, ref gotError);
                        if (RuntimeValueProxy<TValue>.Proxy.MatchesTypeCodeString(value, typeCode, ref gotError))
                            result = value;
                        else
                            result = ValueProxy<TValue>.UnsetValue;
                        break;
                    // A nested match expression tests its own criteria and then applies its own
                    // action to whatever passed.
                    case RuntimeAppDefinedValue.MatchExpression:
                        var matchDataValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<EnhancedValue<TValue>>(appDefValue.Value);
                        var matchCriteria = matchDataValue.ExtraData;
                        var matchAction = matchDataValue.Value;
                        result = TestCriteria(context, matchCriteria, value);
                        if (ValueProxy<TValue>.IsUnset(result))
                            break;
                        result = ApplyAction(context, matchAction, result);
                        break;
                    case RuntimeAppDefinedValue.FormatString:
                        // A format string used as a criterion never fails: it always returns the
                        // formatted value, or an InvalidValue error if the format could not be
                        // converted to a string.
                        result = ApplyFormatString(context, context.DeepResolveToValue(value),
                                                   RuntimeValueProxy<TValue>.Proxy.ConvertToString(appDefValue.Value,
                                                                                      ref gotError));
                        if (gotError)
                            result = RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                        break;
                    default:
                        // Only the four app-defined kinds above are handled; any other kind
                        // throws.
                        throw new InvalidOperationException();
                }
            }
            else if (IsMatchList(criteria))
            {
                result = CallMatch(context, criteria, value);
            }
            else
            {
                // A plain value matches by equality and returns the tested value. For example,
                // criteria 3 against value 3 yields 3, and against value 4 yields unset.
                result = RuntimeValueProxy<TValue>.Proxy.IsEqualTo(criteria, value) ? value : ValueProxy<TValue>.UnsetValue;
            }
            return result;
        }

        /// <summary>
        /// Only the first item is inspected, so the list counts as a match list when that item is a
        /// match expression. An empty list returns false.
        /// </summary>
        public static bool IsMatchList<TValue>(IEnumerable<TValue> list) where TValue : class
        {
            var item = list.FirstOrDefault();
            if (item != null && RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(item))
            {
                var appDefValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(item);
                return appDefValue.AppTypeNum == RuntimeAppDefinedValue.MatchExpression;
            }
            return false;
        }

        /// <summary>
        /// isMatchList is true whenever the value is a list whose first item is app-defined, even
        /// when the return value is false because that item is not a match expression.
        /// </summary>
        public static bool IsMatchOrMatchList<TValue>(TValue value, out bool isMatchList) where TValue : class
        {
            if (RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(value))
            {
                isMatchList = false;
                var appDefValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(value);
                return appDefValue.AppTypeNum == RuntimeAppDefinedValue.MatchExpression;
            }
            if (RuntimeValueProxy<TValue>.Proxy.IsValueList(value))
            {
                var item = RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(value).FirstOrDefault();
                if (item != null && RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(item))
                {
                    isMatchList = true;
                    var appDefValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(item);
                    return appDefValue.AppTypeNum == RuntimeAppDefinedValue.MatchExpression;
                }
            }
            isMatchList = false;
            return false;            
        }

        public static bool IsMatch<TValue>(TValue value) where TValue : class
        {
            if (RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(value))
            {
                var appDefValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(value);
                return appDefValue.AppTypeNum == RuntimeAppDefinedValue.MatchExpression;
            }
            return false;
        }

        /// <summary>
        /// As with the enumerable overload, only the first item of the list decides. An empty list
        /// gives a null first item and returns false.
        /// </summary>
        public static bool IsMatchList<TValue>(TValue value) where TValue : class
        {
            if (RuntimeValueProxy<TValue>.Proxy.IsValueList(value))
            {
                var item = RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(value).FirstOrDefault();
                return item != null && IsMatch(item);
            }
            return false;
        }

        
        /// <summary>
        /// Transforms a value that has already passed a criterion. A lambda gets it as its only
        /// argument, a regex processes its string form, and a format string formats it. A match
        /// expression or match list tests it again, and any other value replaces it as a constant.
        /// </summary>
        private static TValue ApplyAction<TValue>(IRuntimeFunctionContext<TValue> context, TValue action, TValue value) where TValue : class
        {
            TValue result;
            if (RuntimeValueProxy<TValue>.Proxy.IsLambda(action))
            {
                var lambda = RuntimeValueProxy<TValue>.Proxy.ActualValue<RuntimeLambda<TValue>>(action);
                result = lambda.Call(context, 1, new[] { value }.ToList());
            }
            else if (RuntimeValueProxy<TValue>.Proxy.IsAppDefinedValue(action))
            {
                var appDefValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(action);
                switch (appDefValue.AppTypeNum)
                {
                    // Regex evaluation is set to return unset on a failed match, which CallMatch
                    // reads as the action not succeeding.
                    case RuntimeAppDefinedValue.RegularExpression:
                        result = EvaluateRegularExpression(context, appDefValue, value);
                        break;
                    case RuntimeAppDefinedValue.MatchExpression:
                        var matchDataValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<EnhancedValue<TValue>>(appDefValue.Value);
                        var matchCriteria = matchDataValue.ExtraData;
                        var matchAction = matchDataValue.Value;
                        result = TestCriteria(context, matchCriteria, value);
                        if (ValueProxy<TValue>.IsUnset(result))
                            break;
                        result = ApplyAction(context, matchAction, result);
                        break;
                    case RuntimeAppDefinedValue.FormatString:
                        bool gotError = false;
                        result = ApplyFormatString(context, context.DeepResolveToValue(value),
                                                   RuntimeValueProxy<TValue>.Proxy.ConvertToString(appDefValue.Value,
                                                                                      ref gotError));
                        if (gotError)
                            result = RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                        break;
                    case RuntimeAppDefinedValue.TypeCode:
                        // A type code can only test a value and cannot act on one, so using it as
                        // an action throws.
                        throw new InvalidOperationException();
                    default:
                        throw new InvalidOperationException();
                }
            }
            else if (IsMatchList(action))
            {
                result = CallMatch(context, action, value);
            }
            else
            {
                result = action;
            }
            return result;
        }

        /// <summary>
        /// Wraps the boolean overload. Any conversion or pattern error becomes an InvalidValue
        /// error instead of false.
        /// </summary>
        public static TValue TestRegularExpression<TValue>(IRuntimeValueProxy<TValue> proxy, AppDefinedValue<TValue> regex, TValue value) where TValue : class
        {
            bool gotError = false;
            var result = TestRegularExpression(proxy, regex, value, ref gotError);
            if(gotError)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return proxy.CreateValue(result);
        }

        public static bool TestRegularExpression<TValue>(IRuntimeValueProxy<TValue> proxy, AppDefinedValue<TValue> regex, TValue value, ref bool gotError) where TValue : class
        {
            // ArgumentException is what Regex throws for an invalid pattern, so a malformed
            // pattern is reported through gotError instead of propagating.
            try
            {
                var pattern = proxy.ConvertToString(regex.Value, ref gotError);
                var toMatch = proxy.ConvertToString(value, ref gotError);
                // If either string conversion fails, no regex is built and the method returns
                // false with gotError set.
                if (!gotError)
                {
                    var reg = new Regex(pattern);
                    return reg.IsMatch(toMatch);
                }
            }
            catch (ArgumentException)
            {
                gotError = true;
            }
            return false;
        }

        /// <summary>
        /// The regex value is either a plain pattern string or an EnhancedValue. In the second
        /// form, Value is the pattern and ExtraData is a list of parameter strings.
        /// </summary>
        public static TValue EvaluateRegularExpression<TValue>(IRuntimeFunctionContext<TValue> context, AppDefinedValue<TValue> regex, TValue value) where TValue : class
        {
            bool gotError = false;
            var p = new RegexParameters();
            p.ReturnUnsetOnFailedMatch = true;
            if (RuntimeValueProxy<TValue>.Proxy.IsEnhancedValue(regex.Value))
            {
                var regexSetupValue = RuntimeValueProxy<TValue>.Proxy.ActualValue<EnhancedValue<TValue>>(regex.Value);
                p.Pattern = RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(regexSetupValue.Value);
                foreach (var paramArg in RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(regexSetupValue.ExtraData))
                {
                    bool convertError = false;
                    var paramName = RuntimeValueProxy<TValue>.Proxy.ConvertToString(paramArg, ref convertError);
                    // A parameter that starts with a double quote is a replacement string, and the
                    // quote itself is stripped. Any other string is treated as a named option. If
                    // either setter rejects its input, the whole evaluation returns an
                    // InvalidValue error.
                    if (paramName.StartsWith("\""))
                    {
                        if (!p.SetReplaceString(paramName.Substring(1)))
                            gotError = true;
                    } else if (!p.SetParam(paramName))
                    {
                        gotError = true;
                    }
                }
            }
            else
                p.Pattern = RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(regex.Value);
            // The value is resolved before conversion, so a reference is matched against its final
            // string.
            var toMatch = context.ResolveAndConvertToString(value, ref gotError);
            if (gotError)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return p.ProcessRegularExpression<TValue>(toMatch);
        }

        /// <summary>
        /// Each index argument becomes a slice, and each slice is applied to the result of the
        /// previous one, so two arguments index first the outer value and then the resulting item.
        /// The enumerator itself is passed to Slice, not just its current item.
        /// </summary>
        public static TValue CallIndexer<TValue>(IRuntimeFunctionContext<TValue> context, TValue indexable, IEnumerable<TValue> indexArgs) where TValue : class
        {
            var indexersEnumerable = indexArgs.Select(ConvertToSliceVisitor<TValue>.Create);
            var indexersEnumerator = indexersEnumerable.GetEnumerator();
            while (indexersEnumerator.MoveNext())
            {
                indexable = SlicerVisitor<TValue>.Slice(context, indexersEnumerator, indexable);
            }
            return indexable;
        }

        private static readonly Regex _addZeroToCurlyBraces = new Regex(@"(?<!\\){(?!0:)");
        private static readonly Regex _hasAnyCurlyBraceExpression = new Regex(@"(?<!\\){.*(?<!\\)}");
        private static readonly Regex _hasEscapedCurlyBraces = new Regex(@"(\\{)|(\\})");
    }

    /// <summary>
    /// A slice that selects by a lambda instead of by position. Consumers read Lambda, so the
    /// positional members are not supported.
    /// </summary>
    public class LambdaSlice<TValue> : ISlice<TValue> where TValue : class
    {
        private readonly TValue _lambda;
        private readonly bool _returnSingleItem;

        public LambdaSlice(bool returnSingleItem, TValue lambda)
        {
            _returnSingleItem = returnSingleItem;
            _lambda = lambda;
        }

        /// <summary>
        /// The target length is ignored here: the kind depends only on whether a single item or a
        /// set of items is requested.
        /// </summary>
        public SliceType SliceType(int targetLength)
        {
            if (!_returnSingleItem)
                return Functions.SliceType.LambdaSet;
            return Functions.SliceType.Lambda;
        }

        /// <summary>
        /// Positional access has no meaning for a lambda slice, so this and the next two members
        /// throw.
        /// </summary>
        public int Index(int targetLength, ref bool gotError)
        {
            throw new NotSupportedException();
        }

        public int Range(int targetLength, out int count, ref bool gotError)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<int> Indices(int targetLength, Func<string, int> resolveName, ref bool gotError)
        {
            throw new NotSupportedException();
        }

        public TValue Lambda
        {
            get { return _lambda; }
        }
    }
}
