/*
 * Converts a visited value to a nullable int, returning null where the source has no integer form.
 * Each override below handles one source kind, and the base helper handles any kind not listed.
 */
using System;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterInt32<TValue, TValueProxy> : CoreValueConverterHelper<TValue, int, TValueProxy> 
        where TValueProxy : IValueProxy<TValue>
    {
        public override int? Visit(TValueProxy context, double value)
        {
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            return new Nullable<int>((int)value);
        }

        public override int? Visit(TValueProxy context, int value)
        {
            return new Nullable<int>(value);
        }

        public override int? Visit(TValueProxy context, string value)
        {
            int outVal;

            return int.TryParse(value, out outVal) ? new Nullable<int>(outVal) : null;
        }

        public override int? Visit(TValueProxy context, bool value)
        {
            // True maps to 1 and false to 0.
            return new Nullable<int>(value ? 1 : 0);
        }

        public override int? Visit(TValueProxy context, DateTime value)
        {
            // A date has no integer form, so this always gives null.
            return null;
        }

        public override int? Visit(TValueProxy context, decimal value)
        {
            // The explicit decimal cast truncates toward zero; values outside the int range give null.
            decimal truncated = decimal.Truncate(value);
            if (truncated < int.MinValue || truncated > int.MaxValue)
                return null;
            return new Nullable<int>((int)truncated);
        }

        public override int? VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            // Unset and Empty both count as 0, so a missing value reads as zero. Sentinal and any
            // other special kind give null.
            switch (specialType)
            {
                case VariantTypeNum.Unset:
                case VariantTypeNum.Empty:
                    return new Nullable<int>(0);

                default:
                    return null;
            }
        }
    }
}
