/*
 * Encodes values as strings made of a one-character kind prefix followed by the value's text, and
 * maps prefixes back to kinds for the decoding proxy. Prefixes are case-sensitive, so 'D' marks a
 * DateTime but 'd' a decimal, and 'B' a boolean but 'b' a byte array. Composite values escape each
 * '|' in their parts as "\|" and separate the parts with '|', which is the form
 * OpenStringValueProxy splits on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Values.Proxy.Implementation.String
{
    public class StringValueCreator : ValueCreatorBase<string, StringValueCreatorTraits>, IValueCreator<string>
    {
        #region Constants

        protected const char ValuePrefixDouble = 'R';
        protected const char ValuePrefixInt32 = 'I';
        protected const char ValuePrefixString = 'S';
        protected const char ValuePrefixBoolean = 'B';
        protected const char ValuePrefixGuid = 'U';
        protected const char ValuePrefixDateTime = 'D';
        protected const char ValuePrefixEmpty = 'N';
        protected const char ValuePrefixUnset = '?';
        protected const char ValuePrefixSentinal = '|';
        protected const char ValuePrefixDecimal = 'd';
        protected const char ValuePrefixValueList = 'L';
        protected const char ValuePrefixByteArray = 'b';
        protected const char ValuePrefixEnhancedValue ='P';
        protected const char ValuePrefixAppDefined = 'a';

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns Unknown for any character that is not one of the prefix constants.
        /// </summary>
        public static VariantType PrefixToType(char prefix)
        {
            switch (prefix)
            {
                case ValuePrefixBoolean:
                    return VariantType.Boolean;
                case ValuePrefixDateTime:
                    return VariantType.DateTime;
                case ValuePrefixDouble:
                    return VariantType.Double;
                case ValuePrefixEmpty:
                    return VariantType.Empty;
                case ValuePrefixGuid:
                    return VariantType.Guid;
                case ValuePrefixInt32:
                    return VariantType.Int32;
                case ValuePrefixString:
                    return VariantType.String;
                case ValuePrefixUnset:
                    return VariantType.Unset;
                case ValuePrefixSentinal:
                    return VariantType.Sentinal;
                case ValuePrefixDecimal:
                    return VariantType.Decimal;
                case ValuePrefixValueList:
                    return VariantType.ValueList;
                case ValuePrefixEnhancedValue:
                    return VariantType.EnhancedValue;
                case ValuePrefixAppDefined:
                    return VariantType.AppDefined;
                case ValuePrefixByteArray:
                    return VariantType.ByteArray;
            }

            return VariantType.Unknown;
        }

        #endregion

        #region IValueCreator<string> Members

        public string CreateValue(double value)
        {
            // The "R" format is the round-trip format, so 0.1 is written as "R0.1".
            return ValuePrefixDouble + value.ToString("R");
        }

        public string CreateValue(int value)
        {
            return ValuePrefixInt32 + value.ToString();
        }

        public string CreateValue(bool value)
        {
            return value ? "BT" : "BF";
        }

        public string CreateValue(string value)
        {
            // The string is not escaped here. Escaping happens only where it is embedded in a
            // list, pair or app-defined value, so "Sa|b" is a valid encoding.
            return ValuePrefixString + value;
        }

        public string CreateValue(Guid value)
        {
            // "N" writes 32 hex digits with no hyphens or braces.
            return ValuePrefixGuid + value.ToString("N");
        }

        public string CreateValue(DateTime value)
        {
            return ValuePrefixDateTime + value.ToString("o");
        }

        public string CreateValue(decimal value)
        {
            return ValuePrefixDecimal + value.ToString();
        }

        public string CreateValue(byte[] value)
        {
            return ValuePrefixByteArray + System.Convert.ToBase64String(value);
        }

        public string CreateValue(EnhancedValue<string> pair)
        {
            // Each part's bars are escaped before the separating '|' is added, so value "x" with
            // extra data "p|q" becomes "Px|p\|q".
            return ValuePrefixEnhancedValue + pair.Value.Replace("|", @"\|") + "|" + pair.ExtraData.Replace("|", @"\|");
        }

        public string CreateValue(AppDefinedValue<string> value)
        {
            // The type number is written as decimal digits before the first unescaped bar, so type
            // 7 with "x|y" becomes "a7|x\|y".
            return ValuePrefixAppDefined.ToString() + value.AppTypeNum + "|" + value.Value.Replace("|", @"\|");
        }

        public virtual string CreateValueFromList(IEnumerable<string> list)
        {
            // Escapes each item, then hands the list prefix and the '|' delimiter to
            // JoinWithDelimiter. Select is lazy, so the items are escaped as the join enumerates
            // them.
            var innerValues = list.Select(s => s.Replace("|", @"\|"));

            return innerValues.JoinWithDelimiter(ValuePrefixValueList.ToString(), "|");
        }

        #endregion
    }
}
