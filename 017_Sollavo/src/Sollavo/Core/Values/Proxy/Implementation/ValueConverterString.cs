/*
 * Renders any visited value as a string, with the nullable helper base allowing a null result.
 * Lists and app-defined values are composite, so their inner values go back through context.Accept
 * with this same converter and are rendered one by one.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterString<TValue, TValueProxy> :
        CoreValueConverterHelperNullable<TValue,string,TValueProxy> where TValueProxy: IValueProxy<TValue>
    {

        public override string Visit(TValueProxy context, bool value)
        {
            return value.ToString();
        }

        public override string Visit(TValueProxy context, byte[] value)
        {
            // Base64 renders the full contents of the array.
            return Convert.ToBase64String(value);
        }

        public override string Visit(TValueProxy context, DateTime value)
        {
            // The round-trip "o" format keeps the full ticks and the Kind, so the text parses back
            // to the same value.
            return value.ToString("o");
        }

        public override string Visit(TValueProxy context, Guid value)
        {
            // "N" gives 32 hex digits with no hyphens or braces.
            return value.ToString("N");
        }

        public override string Visit(TValueProxy context, decimal value)
        {
            // Like the double and int overloads, this uses the current culture, so the decimal
            // separator can differ between machines.
            return value.ToString();
        }

        public override string Visit(TValueProxy context, double value)
        {
            return value.ToString();
        }

        public override string Visit(TValueProxy context, IEnumerable<TValue> valueList)
        {
            // Each element is converted through this visitor first. A list of 1 and "ab" therefore
            // passes "1" and "ab" to JoinWithDelimiter, together with "[", "," and "]".
            return valueList.Select(v => context.Accept(context, v, this)).JoinWithDelimiter("[", ",", "]");
        }

        public override string Visit(TValueProxy context, int value)
        {
            return value.ToString();
        }

        public override string Visit(TValueProxy context, string value)
        {
            return value;
        }

        public override string VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            // Unset and Empty become an empty string, and every other special kind renders as its
            // enum name.
            switch (specialType)
            {
                case VariantTypeNum.Unset:
                case VariantTypeNum.Empty:
                    return string.Empty;

                default:
                    return specialType.ToString();
            }
        }

        public override string Visit(TValueProxy context, AppDefinedValue<TValue> value)
        {
            // App type 7 wrapping the int 5 renders as #AppValue(7,5).
            return ("#AppValue(" + value.AppTypeNum + "," + context.Accept(context, value.Value, this) + ")");
        }
    }
}
