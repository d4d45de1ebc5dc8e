/*
 * Turns runtime values into text according to a format string fixed at construction. Scalar values
 * go through DoFormat, which on first use rewrites the format into a composite string.Format
 * pattern with PrepareStandardFormat and caches that pattern and its escaped-brace flag on the
 * instance. Strings and value lists take a different path: ExtractSubExpressions splits the format
 * into literal text and brace-delimited sub-expressions, each piece is processed, and the pieces
 * are concatenated. Any failing piece turns the whole result into "<BADFORMAT>". List
 * sub-expressions pick a slice, format each item with a nested FormattingVisitor and join the
 * items with a delimiter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    public class FormattingVisitor<TValue> : IRuntimeValueVisitor<IRuntimeFunctionContext<TValue>, TValue, string>
        where TValue : class
    {
        public FormattingVisitor(string format)
        {
            _format = format;
        }

        /// <summary>
        /// Empty values always give an empty string without touching the format. The other special
        /// kinds are rendered as placeholder text through the format, and an unlisted kind throws.
        /// </summary>
        public string VisitSpecial(IRuntimeFunctionContext<TValue> context, VariantTypeNum specialType)
        {
            switch (specialType)
            {
                case VariantTypeNum.Unknown:
                    return DoFormat("<Unknown>");

                case VariantTypeNum.Unset:
                    return DoFormat("<Unset>");

                case VariantTypeNum.Empty:
                    return "";

                case VariantTypeNum.Sentinal:
                    return DoFormat("<Sentinal>");

                default:
                    throw new ArgumentOutOfRangeException("specialType");
            }
        }

        /// <summary>
        /// Rewrites the user format into a string.Format pattern with argument 0 as the value.
        /// "Total {N2}" becomes "Total {0:N2}", because "$&amp;" re-inserts the matched "{". "@
        /// items" becomes "{0} items", and a bare "N2" becomes "{0:N2}". As a side effect it sets
        /// _hasEscapedBraces, which DoFormat reads.
        /// </summary>
        public string PrepareStandardFormat(string format)
        {
            if (_hasAnyCurlyBraceExpression.IsMatch(format))
            {
                format = _addZeroToCurlyBraces.Replace(format, "$&0:");
            }
            else if (_hasAtSymbol.IsMatch(format))
            {
                format = _hasAtSymbol.Replace(format, "{0}");
            }
            else
            {
                format = "{0:" + format + "}";
            }

            // Escaped braces cannot stay literal in a composite format, so "\{" and "\}" become
            // placeholders {1} and {2}, and DoFormat supplies "{" and "}" as those arguments.
            _hasEscapedBraces = _hasEscapedCurlyBraces.IsMatch(format);
            if (_hasEscapedBraces)
            {
                format = format.Replace(@"\{", "{1}");
                format = format.Replace(@"\}", "{2}");
            }

            return format;
        }

        /// <summary>
        /// A malformed prepared pattern makes string.Format throw FormatException, which is
        /// reported as text instead of being propagated.
        /// </summary>
        private string DoFormat(object value)
        {
            try
            {
                // The prepared pattern is built once per instance; later calls reuse it together
                // with the flag set during preparation.
                if (string.IsNullOrEmpty(_preparedFormat))
                {
                    _preparedFormat = PrepareStandardFormat(_format);
                }

                return _hasEscapedBraces
                           ? string.Format(_preparedFormat, value, "{", "}")
                           : string.Format(_preparedFormat, value);
            }
            catch (FormatException)
            {
                return "<FORMATTING ERROR>";
            }
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, double value)
        {
            return DoFormat(value);
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, int value)
        {
            return DoFormat(value);
        }

        /// <summary>
        /// With braces in the format, "Name: {U}" and the value "bob" split into "Name: " and
        /// "{U}"; the brace piece is stripped to "U" and upper-cased, giving "Name: BOB". Without
        /// braces the whole format is one sub-expression.
        /// </summary>
        public string Visit(IRuntimeFunctionContext<TValue> context, string value)
        {
            bool gotError = false;

            string formatted;
            if (_format.Contains("{"))
            {
                var result = new StringBuilder();
                foreach (string subItem in ExtractSubExpressions(_format).Where(sub => !string.IsNullOrEmpty(sub)))
                {
                    if (subItem[0] == '{')
                    {
                        // ExtractSubExpressions yields an unclosed "{..." tail as its own piece,
                        // so a piece that starts with a brace but does not end with one marks the
                        // format as bad.
                        if (subItem[subItem.Length - 1] != '}')
                        {
                            gotError = true;
                        }
                        else
                        {
                            result.Append(ProcessStringSubExpression(
                                              context, subItem.Substring(1, subItem.Length - 2), value, ref gotError));
                        }
                    }
                    else
                    {
                        // Literal text is appended as is, so an escape backslash such as the one
                        // in "\{" stays in the output.
                        result.Append(subItem);
                    }
                }

                formatted = result.ToString();
            }
            else
            {
                formatted = ProcessStringSubExpression(context, _format, value, ref gotError);
            }

            if (gotError)
            {
                return "<BADFORMAT>";
            }

            return formatted;
        }

        /// <summary>
        /// An empty sub-format returns the value unchanged, "L" and "U" change its case, and
        /// anything else is handed to StringFormatParameters.
        /// </summary>
        private static string ProcessStringSubExpression(IRuntimeFunctionContext<TValue> context, string subFormat, string value, ref bool gotError)
        {
            if (string.IsNullOrEmpty(subFormat))
            {
                return value;
            }

            switch (subFormat)
            {
                case "L":
                    return value.ToLower();

                case "U":
                    return value.ToUpper();
            }

            var itemfmt = new StringFormatParameters();
            // On a failed parse the text is still produced, but the error flag makes the caller
            // return "<BADFORMAT>" instead.
            if (!itemfmt.Parse(subFormat))
            {
                gotError = true;
            }

            return itemfmt.Format(value);
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, bool value)
        {
            return DoFormat(value);
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, Guid value)
        {
            return DoFormat(value);
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, DateTime value)
        {
            return DoFormat(value);
        }

        /// <summary>
        /// Enhanced values are formatted by their inner Value, not by the wrapper.
        /// </summary>
        public string Visit(IRuntimeFunctionContext<TValue> context, EnhancedValue<TValue> value)
        {
            return DoFormat(value.Value);
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, AppDefinedValue<TValue> value)
        {
            return DoFormat(value);
        }

        /// <summary>
        /// Follows the same split-and-concatenate scheme as the string overload, but each brace
        /// piece is treated as a list sub-expression applied to the whole list.
        /// </summary>
        public string Visit(IRuntimeFunctionContext<TValue> context, IEnumerable<TValue> valueList)
        {
            bool gotError = false;

            string formatted;
            if (_format.Contains("{"))
            {
                var result = new StringBuilder();
                foreach (string subItem in ExtractSubExpressions(_format).Where(sub => !string.IsNullOrEmpty(sub)))
                {
                    if (subItem[0] == '{')
                    {
                        if (subItem[subItem.Length - 1] != '}')
                        {
                            gotError = true;
                        }
                        else
                        {
                            result.Append(ProcessListSubExpression(
                                              context, subItem.Substring(1, subItem.Length - 2), valueList, ref gotError));
                        }
                    }
                    else
                    {
                        result.Append(subItem);
                    }
                }

                formatted = result.ToString();
            }
            else
            {
                formatted = ProcessListSubExpression(context, _format, valueList, ref gotError);
            }

            if (gotError)
            {
                return "<BADFORMAT>";
            }

            return formatted;
        }

        private static bool ResolveFormatReference(IRuntimeFunctionContext<TValue> context, string reference, out TValue result)
        {
            result = null;
            return false;
        }

        /// <summary>
        /// The sub-expression has the form selector:delimiter:itemformat. For ":, :N1" the selector
        /// is empty, so the whole list is used; the delimiter is ", " and each item is formatted
        /// with "N1". An empty item format falls back to plain string conversion.
        /// </summary>
        private static string ProcessListSubExpression(
            IRuntimeFunctionContext<TValue> context, string item, IEnumerable<TValue> valueList, ref bool gotError)
        {
            Match match = _matchListSubExpr.Match(item);
            if (!match.Success)
            {
                gotError = true;
                return "<BADFORMAT>";
            }

            string selectText = match.Groups[1].Value;
            TValue sublist;

            // An empty selector wraps the whole list into one runtime value, so the list test
            // below treats it like any sliced result.
            if (string.IsNullOrEmpty(selectText))
            {
                sublist = context.CreateValueFromList(valueList);
            }
            else
            {
                ISlice<TValue> slice = Slice.ParseSimple<TValue>(selectText);
                if (slice == null)
                {
                    gotError = true;
                    return "<BADSLICESYNTAX>";
                }

                // The parsed slice is wrapped in a one-element sequence whose enumerator is
                // advanced onto that element, because SlicerVisitor.Slice takes the enumerator
                // rather than the slice.
                IEnumerable<ISlice<TValue>> sliceList = new[] { slice };
                IEnumerator<ISlice<TValue>> sliceEnum = sliceList.GetEnumerator();
                sliceEnum.MoveNext();
                sublist = SlicerVisitor<TValue>.Slice(context, sliceEnum, valueList);

                // A slice that selects nothing yields empty text without setting the error flag.
                if (ValueProxy<TValue>.IsUnset(sublist))
                {
                    return string.Empty;
                }
            }

            // Inside the delimiter "\:" stands for a literal colon, because a plain colon ends the
            // delimiter field in _matchListSubExpr.
            string delim = match.Groups[2].Value.Replace(@"\:", ":");

            string itemFormat = match.Groups[3].Value;
            if (itemFormat.StartsWith("@"))
            {
                Func<TValue, string> subFormat2 = null;

                TValue lambda;
                if (!ResolveFormatReference(context, itemFormat.Substring(1), out lambda))
                {
                    return "<BADFORMATREFERENCE>";
                }

                return RuntimeValueProxy<TValue>.Proxy.IsValueList(sublist)
                           ? RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(sublist).Select(
                               subFormat2 ?? (subFormat2 = (v => FormatItemWithLambda(context, v, lambda)))).JoinWithDelimiter(
                               string.Empty, delim, string.Empty, true)
                           : FormatItemWithLambda(context, sublist, lambda);
            }
            else
            {
                IRuntimeValueVisitor<IRuntimeFunctionContext<TValue>, TValue, string> itemFormatter
                    = CreateSubFormatter(context, itemFormat);

                Func<TValue, string> subFormat = null;

                // A list result has each item formatted and joined with the delimiter; a single
                // value from a slice is formatted directly with no delimiter.
                return RuntimeValueProxy<TValue>.Proxy.IsValueList(sublist)
                           ? RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(sublist).Select(
                               subFormat ?? (subFormat = (v => FormatItem(context, v, itemFormatter)))).JoinWithDelimiter(
                               string.Empty, delim, string.Empty, true)
                           : FormatItem(context, sublist, itemFormatter);
            }
        }

        /// <summary>
        /// Calls the lambda with the item as its only argument and converts the returned value to
        /// text; a conversion error yields "#Ref".
        /// </summary>
        private static string FormatItemWithLambda(IRuntimeFunctionContext<TValue> context, TValue value, TValue lambda)
        {
            TValue subItem = LambdaHelper.CallLambda(context, lambda, new[] { value });

            bool gotError = false;
            string result = context.ResolveAndConvertToString(subItem, ref gotError);
            return gotError ? "#Ref" : result;
        }

        /// <summary>
        /// Returns null for an empty item format, which tells FormatItem to use plain string
        /// conversion instead of a nested visitor.
        /// </summary>
        private static IRuntimeValueVisitor<IRuntimeFunctionContext<TValue>, TValue, string> CreateSubFormatter(IRuntimeFunctionContext<TValue> context, string itemFormat)
        {
            if (!string.IsNullOrEmpty(itemFormat))
            {
                return new FormattingVisitor<TValue>(itemFormat);
            }

            return null;
        }

        private static string FormatItem(IRuntimeFunctionContext<TValue> context, TValue item, IRuntimeValueVisitor<IRuntimeFunctionContext<TValue>, TValue, string> itemFormat)
        {
            if (itemFormat == null)
            {
                bool gotError = false;
                return RuntimeValueProxy<TValue>.Proxy.ConvertToString(item, ref gotError);
            }

            return RuntimeValueProxy<TValue>.Proxy.Accept(context, item, itemFormat);
        }

        /// <summary>
        /// Splits the pattern at top-level braces: "a{U}b\{c" yields "a", "{U}" and "b\{c". Only
        /// transitions between depth 0 and 1 cut the text, so nested braces stay inside one piece.
        /// A backslash makes the next brace literal, and any other character clears the escape.
        /// </summary>
        private static IEnumerable<string> ExtractSubExpressions(string pattern)
        {
            int level = 0;
            bool inEscape = false;
            int startPos = 0;

            for (int i = 0; i < pattern.Length; ++i)
            {
                switch (pattern[i])
                {
                    case '\\':
                        inEscape = true;
                        continue;

                    case '{':
                        if (inEscape)
                        {
                            inEscape = false;
                            continue;
                        }

                        ++level;
                        if (level == 1)
                        {
                            if (i > startPos)
                            {
                                yield return pattern.Substring(startPos, i - startPos);
                            }

                            startPos = i;
                        }

                        continue;

                    case '}':
                        if (inEscape)
                        {
                            inEscape = false;
                            continue;
                        }

                        --level;
                        if (level == 0)
                        {
                            yield return pattern.Substring(startPos, i - startPos + 1);
                            startPos = i + 1;
                        }

                        continue;

                    case '|':
                        break;
                }

                inEscape = false;
            }

            // Trailing text after the last closed brace is yielded, including an unclosed "{..."
            // piece, which the callers treat as an error.
            if (startPos < pattern.Length)
            {
                yield return pattern.Substring(startPos);
            }
        }

        private readonly string _format;
        /// <summary>
        /// Set lazily by DoFormat and reused by every later scalar format on this instance.
        /// </summary>
        private string _preparedFormat;
        private bool _hasEscapedBraces;

        /// <summary>
        /// Matches each "{" that is not escaped and not already followed by "0:", so an explicit
        /// "{0:...}" is left as is.
        /// </summary>
        private static readonly Regex _addZeroToCurlyBraces = new Regex(@"(?<!\\){(?!0:)", RegexOptions.Compiled);
        /// <summary>
        /// True when an unescaped "{" is followed somewhere later by an unescaped "}".
        /// </summary>
        private static readonly Regex _hasAnyCurlyBraceExpression = new Regex(@"(?<!\\){.*(?<!\\)}", RegexOptions.Compiled);
        private static readonly Regex _hasEscapedCurlyBraces = new Regex(@"(\\{)|(\\})", RegexOptions.Compiled);
        private static readonly Regex _hasAtSymbol = new Regex(@"(?<!\\)@", RegexOptions.Compiled);
        /// <summary>
        /// Group 1 holds the selector up to the first colon, group 2 the delimiter (which may
        /// contain "\:"), and group 3 the rest as the item format, colons included.
        /// </summary>
        private static readonly Regex _matchListSubExpr = new Regex(@"^([^:]*)(?::((?:\\:|[^:])*)(?::(.*))?)?$", RegexOptions.Compiled);

        public string Visit(IRuntimeFunctionContext<TValue> context, byte[] value)
        {
            return "<NOTIMPLEMENTED>";
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, decimal value)
        {
            return DoFormat(value);
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, CalcValueError value)
        {
            return DoFormat(value);
        }

        public string Visit(IRuntimeFunctionContext<TValue> context, IReference value)
        {
            return DoFormat(value);
        }

        /// <summary>
        /// Lambdas are not rendered by content; the fixed text "&lt;Lambda&gt;" is passed through
        /// the format instead.
        /// </summary>
        public string Visit(IRuntimeFunctionContext<TValue> context, RuntimeLambda<TValue> value)
        {
            return DoFormat("<Lambda>");
        }

        public string VisitReflected(IRuntimeFunctionContext<TValue> context, TValue value)
        {
            return DoFormat(value);
        }
    }
}
