using System;

namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// Calculates average of values added to class.
    /// </summary>
    public class Average
    {
        /// <summary>
        /// The running total and count are all that is kept, so individual measurements cannot be
        /// removed or revisited once added.
        /// </summary>
        private double _sum;
        private int _count;

        /// <summary>
        /// Adds a mesurement.
        /// </summary>
        /// <param name="mesurement">The mesurement.</param>
        public void Add(double mesurement)
        {
            _count++;
            _sum += mesurement;
        }

        /// <summary>
        /// Gets the average value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            get
            {
                // With no measurements the average is reported as 0 rather than dividing by zero;
                // e.g. adds of 2 and 5 give 7 / 2 = 3.5.
                return _count > 0 ? _sum / _count : 0;
            }
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Uses the current culture, so the decimal separator follows the thread's settings.
            return Value.ToString();
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <param name="format">The format to use.</param>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public string ToString(string format)
        {
            return Value.ToString(format);
        }
    }
}
