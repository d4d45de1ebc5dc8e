/*
 * Decodes the tagged string encoding and dispatches the result to a visitor. The first character
 * selects the value kind through StringValueCreator.PrefixToType, and the rest of the string is
 * parsed into the matching .NET value before the corresponding Visit overload is called. Lists,
 * enhanced pairs and app-defined values split their payload on '|' characters that are not escaped
 * with a backslash, then unescape the pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sollavo.Core.Values.Proxy.Implementation.String
{
    public class OpenStringValueProxy<TSelf, TCreator> : ValueProxyBase<TSelf, string, TCreator>
        where TSelf : class, IValueProxy<string>
        where TCreator : IValueCreator<string>, new()
    {
        #region Constructors

        public OpenStringValueProxy()
        {
            Creator = new TCreator();
        }

        #endregion

        #region IValueProxy<TValueType> Members

        public override TResult Accept<TContext, TResult>(TContext context, string input, IValueVisitor<TContext, string, TResult> visitor)
        {
            var vt = GetValueType(input);

            // Any type number not listed below throws ArgumentOutOfRangeException. Numbers are
            // parsed from everything after the prefix, for example "I42" yields 42.
            switch ((VariantTypeNum)vt.TypeNum)
            {
                case VariantTypeNum.Unset:
                case VariantTypeNum.Empty:
                case VariantTypeNum.Sentinal:
                    return visitor.VisitSpecial(context, (VariantTypeNum)vt.TypeNum);
                case VariantTypeNum.Double:
                    return visitor.Visit(context, double.Parse(input.Substring(1)));
                case VariantTypeNum.Int32:
                    return visitor.Visit(context, Int32.Parse(input.Substring(1)));
                case VariantTypeNum.Decimal:
                    return visitor.Visit(context, decimal.Parse(input.Substring(1)));
                case VariantTypeNum.String:
                    return visitor.Visit(context, input.Substring(1));
                case VariantTypeNum.Boolean:
                    {
                        // The input needs at least two characters. Only 'T' or 't' gives true, so
                        // "BF" and any other second character give false.
                        var boolChar = input[1];
                        return visitor.Visit(context, boolChar == 'T' || boolChar == 't');
                    }
                case VariantTypeNum.Guid:
                    return visitor.Visit(context, Net35CompatibilityHelper.ParseGuid(input.Substring(1)));
                case VariantTypeNum.DateTime:
                    // RoundtripKind keeps the Kind written by the creator's "o" format, so a UTC
                    // value comes back as UTC.
                    return visitor.Visit(context, DateTime.Parse(input.Substring(1), null, System.Globalization.DateTimeStyles.RoundtripKind));
                case VariantTypeNum.ByteArray:
                    return visitor.Visit(context, System.Convert.FromBase64String(input.Substring(1)));
                case VariantTypeNum.ValueList:
                    return visitor.Visit(context, StringToValueList(input.Substring(1)));
                case VariantTypeNum.EnhancedValue:
                    {
                        // Expects at least two parts: the first becomes the value and the second
                        // the extra data. Any further parts are ignored.
                        var parts = StringToValueList(input.Substring(1)).ToArray();
                        return visitor.Visit(context, EnhancedValue.Create(parts[0], parts[1]));
                    }
                case VariantTypeNum.AppDefined:
                    {
                        // The first '|' ends the type number, and the rest, unescaped, is the
                        // payload: "a7|x\|y" gives type 7 and value "x|y".
                        var separator = input.IndexOf('|');
                        return visitor.Visit(context, AppDefinedValue.Create(Int32.Parse(input.Substring(1, separator - 1)), input.Substring(separator + 1).Replace("\\|", "|")));
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected static IEnumerable<string> StringToValueList(string substring)
        {
            // Splits only on a '|' that is not preceded by a backslash, then turns each "\|" back
            // into "|", so "a\|b|c" yields "a|b" and "c".
            var valueStrings = _valueListSplitter.Split(substring);

            return valueStrings.Select(s => s.Replace("\\|", "|"));
        }

        public override VariantType GetValueType(string value)
        {
            return string.IsNullOrEmpty(value) ? VariantType.Unknown : StringValueCreator.PrefixToType(value[0]);
        }

        public override bool IsEqualTo(string value1, string value2)
        {
            // Compares the encoded forms ordinally, so "I1" and "R1" are unequal even though both
            // hold one.
            return value1 == value2;
        }

        #endregion

        #region Member Variables

        static readonly Regex _valueListSplitter = new Regex(@"(?<!\\)\|");

        #endregion
    }
}
