/*
 * Converts numeric, string, bool, DateTime and special values to double. Unset and Empty become
 * 0.0, the sentinel fails, and Guid, byte arrays and composite kinds fail through the base class.
 */
namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterDouble<TValue, TValueProxy> : CoreValueConverterHelper<TValue, double, TValueProxy>
        where TValueProxy : IValueProxy<TValue>
    {
        #region Method Overloading

        public override double? Visit(TValueProxy context, double value)
        {
            return value;
        }

        public override double? Visit(TValueProxy context, int value)
        {
            return value;
        }

        public override double? Visit(TValueProxy context, string value)
        {
            double result;
            // Parsing uses the current culture, and a failed parse gives null.
            if (double.TryParse(value, out result))
                return result;

            return null;
        }

        public override double? Visit(TValueProxy context, bool value)
        {
            return value ? 1 : 0;
        }

        public override double? Visit(TValueProxy context, System.DateTime value)
        {
            // A DateTime becomes its OLE Automation date, the inverse of ValueConverterDateTime's
            // double case.
            return value.ToOADate();
        }

        public override double? Visit(TValueProxy context, decimal value)
        {
            // The cast keeps about 15 to 17 significant digits, so a decimal with more digits is
            // rounded.
            return (double)value;
        }

        public override double? VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            switch (specialType)
            {
                case VariantTypeNum.Unset:
                case VariantTypeNum.Empty:
                    return 0.0;
            }

            return null;
        }

        #endregion
    }
}
