/*
 * Turns runtime values back into literal text, starting from UnparseFormulaConstantValue, which
 * reads each value's type code through the shared static RuntimeValueProxy<TValue>.Proxy and
 * dispatches on it. Lists recurse element by element. App-defined values branch three ways: system
 * kinds handled without the unparse helper, match expressions, and a generic "#AppValue(...)"
 * fallback. Lambdas hand their formula to a new FormulaUnparser built on the same helper. Any type
 * with no literal form throws rather than returning partial text.
 */
using System;
using System.Linq;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Models.Common;

namespace Sollavo.Runtime.Unparser { 

    /// <summary>
    /// This class unparses values sufficient to reparse them in Soma literals.
    /// </summary>
    internal class ValueUnparser
    {
        /// <summary>
        /// Each listed error member maps to its marker text. A member not listed throws
        /// ArgumentOutOfRangeException instead of yielding text.
        /// </summary>
        public static string CalcValueErrorToString(CalcValueError err)
        {
            switch (err)
            {
                case CalcValueError.InvalidName:
                    return "#Name!";
                case CalcValueError.InvalidReference:
                    return "#Ref!";
                case CalcValueError.InvalidValue:
                    return "#Value!";
                case CalcValueError.Null:
                    return "#Null!";
                case CalcValueError.DivideByZero:
                    return "#Div/0!";
                case CalcValueError.InvalidNumber:
                    return "#Num!";
                case CalcValueError.NaN:
                    return "#NaN!";
                case CalcValueError.NotImplemented:
                    return "#NotImplemented!";
                case CalcValueError.ParseError:
                    return "#ParseError!";
                default:
                    throw new ArgumentOutOfRangeException("err");
            }
        }

        public static string ShortRoundTripDate(DateTime dt)
        {
            // The "o" format appends "Z" for UTC and an offset for local times, so the suffix test
            // below matches only Unspecified-kind values at exactly midnight.
            string result = dt.ToString("o");
            if (result.EndsWith(@"00:00:00.0000000"))
            {
                // Removing the 16-character time part leaves the date followed by the trailing
                // "T".
                result = result.Substring(0, result.Length - @"00:00:00.0000000".Length);
            }
            return result;
        }

        /// <summary>
        /// The helper and context are only used on the lambda and match-expression paths. Lists and
        /// app-defined values pass them down unchanged.
        /// </summary>
        public static string UnparseFormulaConstantValue<TValue>(TValue value, IFunctionUnparseHelper<Runtime.Functions.FunctionId> helper, Core.UniformId.INavigableByUniformId context)
           where TValue : class
        {
            switch (RuntimeValueProxy<TValue>.Proxy.GetValueType(value))
            {
                // Unset and Empty have no literal value, so they are written as "#Unset" and
                // "#Empty" markers.
                case (int)VariantTypeNum.Unset:
                    return "#Unset";
                case (int)VariantTypeNum.Empty:
                    return "#Empty";
                case (int)VariantTypeNum.DateTime:
                    // Dates are wrapped as d"..." around the shortened round-trip text.
                    return String.Concat("d\"", ShortRoundTripDate(RuntimeValueProxy<TValue>.Proxy.ActualValue<DateTime>(value)), "\"");
                case (int)VariantTypeNum.Double:
                    // The invariant culture writes a '.' separator, which the parser reads back
                    // on any thread.
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<double>(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case (int)VariantTypeNum.Int32:
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(value).ToString();
                case (int)VariantTypeNum.String:
                    // Embedded double quotes are doubled, so the text a"b becomes "a""b".
                    return String.Concat("\"", RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value).Replace("\"", "\"\""), "\"");
                case (int)VariantTypeNum.Boolean:
                    var _boolean = RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(value);
                    return _boolean ? "TRUE" : "FALSE";
                case (int)RuntimeVariantTypeNum.Error:
                    var err = RuntimeValueProxy<TValue>.Proxy.ActualValue<CalcValueError>(value);
                    return CalcValueErrorToString(err);
                case (int)RuntimeVariantTypeNum.Reference:
                    // A reference has no constant form, so this case throws
                    // InvalidOperationException rather than ArgumentOutOfRangeException.
                    throw new InvalidOperationException("Cannot convert reference value to formula constant value");
                case (int)VariantTypeNum.ValueList:
                    var _ienum = RuntimeValueProxy<TValue>.Proxy.ActualValue<System.Collections.Generic.IEnumerable<TValue>>(value);
                    // Each element is unparsed recursively with the same helper and context. The
                    // element texts are then joined with "[", "," and "]".
                    return _ienum.Select(v => UnparseFormulaConstantValue<TValue>(v, helper, context)).JoinWithDelimiter("[", ",", "]");
                case (int)VariantTypeNum.AppDefined:
                    var appdefined = RuntimeValueProxy<TValue>.Proxy.ActualValue<Core.Values.Proxy.AppDefinedValue<TValue>>(value);
                    // The wrapper supplies the app type number that selects the branch, and the
                    // inner value that is unparsed.
                    return UnparseAppDefinedValue<TValue>(appdefined.AppTypeNum, appdefined.Value, helper, context);
                case (int)RuntimeVariantTypeNum.Lambda:
                    var _lambda = RuntimeValueProxy<TValue>.Proxy.ActualValue<Runtime.Values.Proxy.RuntimeLambda<TValue>>(value);
                    return UnparseLambda<TValue>(_lambda, helper, context);
                default:
                    // Every type code not listed above ends here.
                    throw new ArgumentOutOfRangeException("value", "UnparseFormulaConstantValue does not handle this value type");
            }
        }

        private static string UnparseLambda<TValue>(RuntimeLambda<TValue> lambda, IFunctionUnparseHelper<Runtime.Functions.FunctionId> helper, Core.UniformId.INavigableByUniformId context)
            where TValue : class
        {
            string result = lambda.Arguments.JoinWithDelimiter("(", ",", ")");
            // Match lambdas, and lambdas whose only argument is "_", drop the parameter header and
            // emit the body alone. Arguments x and y give "(x,y) -> " followed by the body.
            if (lambda.IsMatchLambda || result == "(_)")
            {
                result = "";
            }
            else {
                result = result + " -> ";
            }
            // A new unparser is built on each call. The context is passed to Unparse, not to the
            // constructor.
            var unparserInstance = new Sollavo.Runtime.Unparser.FormulaUnparser<TValue>(helper);
            string unparsedFormula = unparserInstance.Unparse(context, lambda.Formula);
            return result + unparsedFormula;
        }

        private static string UnparseAppDefinedValue<TValue>(int appTypeNum, TValue value, IFunctionUnparseHelper<Runtime.Functions.FunctionId> helper, Core.UniformId.INavigableByUniformId context)
            where TValue : class
        {
            switch (appTypeNum)
            {
                case RuntimeAppDefinedValue.Property:
                case RuntimeAppDefinedValue.SliceRange:
                case RuntimeAppDefinedValue.RegularExpression:
                case RuntimeAppDefinedValue.TypeCode:
                case RuntimeAppDefinedValue.FormatString:
                    // These five kinds need no helper, so they go to a method that takes only the
                    // type number and value.
                    return UnparseSystemAppDefinedValue<TValue>(appTypeNum, value);
                case RuntimeAppDefinedValue.MatchExpression:
                    return UnparseMatchExpression<TValue>(value, helper, context);
                default:
                    // Unknown kinds keep their number and inner value, with the inner value
                    // unparsed using a null helper and context. Type 42 wrapping Int32 7 gives
                    // "#AppValue(42,7)".
                    return "#AppValue(" + appTypeNum + "," + ValueUnparser.UnparseFormulaConstantValue<TValue>(value, null, null) + ")";
            }
        }

        private static string UnparseMatchExpression<TValue>(TValue value, IFunctionUnparseHelper<Runtime.Functions.FunctionId> helper, Core.UniformId.INavigableByUniformId context)
           where TValue : class
        {
            // A match expression must be an enhanced value. ExtraData holds the predicate, written
            // first, and Value holds the result, written after "?". Any other value throws.
            if (RuntimeValueProxy<TValue>.Proxy.IsEnhancedValue(value))
            {
                var enhanced = RuntimeValueProxy<TValue>.Proxy.ActualValue<Core.Values.Proxy.EnhancedValue<TValue>>(value);
                string predicateLambda = UnparseFormulaConstantValue<TValue>(enhanced.ExtraData, helper, context);
                string result = UnparseFormulaConstantValue<TValue>(enhanced.Value, helper, context);
                return String.Concat(predicateLambda, "?", result);
            }
            throw new ArgumentOutOfRangeException("value");
        }

        private static string UnparseSystemAppDefinedValue<TValue>(int appTypeNum, TValue value)
            where TValue : class
        {
            // An enhanced value is unparsed from its inner Value, which may itself be enhanced,
            // and then its ExtraData is appended as bracketed literal parameters. A regex "a+"
            // with extra data containing 2 gives "{a+}[2]".
            if (RuntimeValueProxy<TValue>.Proxy.IsEnhancedValue(value))
            {
                var enhanced = RuntimeValueProxy<TValue>.Proxy.ActualValue<Core.Values.Proxy.EnhancedValue<TValue>>(value);
                var result = UnparseSystemAppDefinedValue<TValue>(appTypeNum, enhanced.Value);
                var literalParameters = UnparseLiteralParameters(enhanced.ExtraData);
                return result + literalParameters;
            }

            switch (appTypeNum)
            {
                case RuntimeAppDefinedValue.Property:
                    // Property names and type codes are emitted as their raw strings.
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value);
                case RuntimeAppDefinedValue.FormatString:
                    var s = RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value);
                    // Single quotes inside a format string are doubled, so it's becomes 'it''s'.
                    return String.Concat("'", s.Replace("'", "''"), "'");
                case RuntimeAppDefinedValue.TypeCode:
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value);
                case RuntimeAppDefinedValue.RegularExpression:
                    return String.Concat("{", RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value), "}");
                case RuntimeAppDefinedValue.SliceRange:
                    var _ienum = RuntimeValueProxy<TValue>.Proxy.ActualValue<System.Collections.Generic.IEnumerable<TValue>>(value);
                    // The list is materialized so the slice code can index elements and read
                    // Count.
                    return UnparseSliceRange<TValue>(_ienum.ToList());
                default:
                    throw new ArgumentOutOfRangeException("appTypeNum");
            }
        }

        private static string UnparseSliceRange<TValue>(System.Collections.Generic.List<TValue> sliceParams)
            where TValue : class
        {
            // An Int32 -1 as the second parameter marks an open end. The Count check comes first
            // so that index 1 exists before it is read.
            if (sliceParams.Count >= 2 &&
                RuntimeValueProxy<TValue>.Proxy.IsInt32(sliceParams[1]) &&
                RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(sliceParams[1]) == -1)
            {

                if (sliceParams.Count == 2)
                {
                    if (RuntimeValueProxy<TValue>.Proxy.IsInt32(sliceParams[0]))
                    {
                        int val = RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(sliceParams[0]);
                        if (val == 1)
                        {
                            // The pair 1 and -1 is the whole-range form and collapses to "*".
                            return "*";
                        }
                    }

                    // Any other start with an open end, such as 3 and -1, gives "3..*".
                    return String.Concat(UnparseLiteralParameter<TValue>(sliceParams[0]), "..*");
                }

                // With three or more parameters, only the first and third are written around
                // "..*..". Elements beyond the third are not emitted.
                return String.Concat(UnparseLiteralParameter<TValue>(sliceParams[0]), "..*..", UnparseLiteralParameter<TValue>(sliceParams[2]));
            }

            // Without an open-end marker, all parameters are joined by "..", so 2 and 5 give
            // "2..5".
            return sliceParams.Select<TValue, string>(UnparseLiteralParameter<TValue>).JoinWithDelimiter("", "..", "");
        }

        private static string UnparseLiteralParameters<TValue>(TValue extraData)
            where TValue : class
        {
            // ExtraData is read as a sequence. Each element becomes literal text, and the results
            // are joined inside "[" and "]".
            return RuntimeValueProxy<TValue>.Proxy.ActualValue<System.Collections.Generic.IEnumerable<TValue>>(extraData).Select<TValue, string>(UnparseLiteralParameter<TValue>).JoinWithDelimiter("[", ",", "]");
        }

        /// <summary>
        /// Only Double, Int32 and String parameters are accepted. Any other type throws.
        /// </summary>
        private static string UnparseLiteralParameter<TValue>(TValue value)
            where TValue : class
        {
            switch (RuntimeValueProxy<TValue>.Proxy.GetValueType(value))
            {
                case (int)VariantTypeNum.Double:
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<double>(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case (int)VariantTypeNum.Int32:
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(value).ToString();
                case (int)VariantTypeNum.String:
                    string s = RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value);
                    // A string that starts with a double quote is treated as quoted: the leading
                    // quote is dropped, the rest has its quotes doubled, and the result is
                    // rewrapped, so "a"b becomes "a""b".
                    if (s.StartsWith(@""""))
                    {
                        return String.Concat(@"""", s.Substring(1).Replace(@"""", @""""""), @"""");
                    }
                    // Strings without a leading quote are emitted bare, as unquoted text.
                    return s;
                default:
                    throw new ArgumentOutOfRangeException("value", "UnparseLiteralParameter does not handle this value type");
            }
        }
    }
}
