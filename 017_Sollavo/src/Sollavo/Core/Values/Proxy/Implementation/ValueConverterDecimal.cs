/*
 * Converts numeric, string, bool and special values to decimal. Ints widen exactly, true and false
 * become 1 and 0, Unset and Empty become 0, and DateTime and the remaining kinds fail with null.
 */
namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterDecimal<TValue, TValueProxy> : CoreValueConverterHelper<TValue, decimal, TValueProxy>
        where TValueProxy : IValueProxy<TValue>
    {
        #region Method Overloading

        public override decimal? Visit(TValueProxy context, double value)
        {
            // The cast throws OverflowException for NaN, infinity, or values beyond the decimal
            // range; such values fail with null.
            try
            {
                return (decimal)value;
            }
            catch (System.OverflowException)
            {
                return null;
            }
        }

        public override decimal? Visit(TValueProxy context, int value)
        {
            return value;
        }

        public override decimal? Visit(TValueProxy context, string value)
        {
            decimal result;

            // TryParse uses the current culture's separators, and a malformed string fails with
            // null.
            if (decimal.TryParse(value, out result))
                return result;

            return null;
        }

        public override decimal? Visit(TValueProxy context, bool value)
        {
            return value ? 1 : 0;
        }

        public override decimal? Visit(TValueProxy context, System.DateTime value)
        {
            // This override gives the same result as the base, so a DateTime never converts to
            // decimal.
            return null;
        }

        public override decimal? Visit(TValueProxy context, decimal value)
        {
            return value;
        }

        public override decimal? VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            switch (specialType)
            {
                case VariantTypeNum.Unset:
                case VariantTypeNum.Empty:
                    return 0;
            }

            // The sentinel and any other special kind fail.
            return null;
        }

        #endregion
    }
}
