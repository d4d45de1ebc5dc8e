/*
 * Converts doubles, DateTimes and strings to DateTime, and every other kind fails through the base
 * class.
 */
using System;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterDateTime<TValue, TValueProxy> : CoreValueConverterHelper<TValue, DateTime, TValueProxy>
        where TValueProxy : IValueProxy<TValue>
    {
        #region Method Overloading

        public override DateTime? Visit(TValueProxy context, double value)
        {
            try
            {
                // The double is read as an OLE Automation date, counted in days from that format's
                // base with the fraction as time of day, so 1.5 is noon one day after the base
                // date. Out-of-range values throw, and the catch turns them into null.
                return DateTime.FromOADate(value);
            }
            catch
            {
                return null;
            }
        }

        public override DateTime? Visit(TValueProxy context, DateTime value)
        {
            return value;
        }

        public override DateTime? Visit(TValueProxy context, string value)
        {
            DateTime result;

            if (DateTime.TryParse(value, out result))
                return result;

            return null;
        }

        #endregion
    }
}
