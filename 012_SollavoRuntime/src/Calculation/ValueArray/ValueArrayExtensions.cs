using Sollavo.Core.Values;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    public static class ValueArrayExtensions
    {
        /// <summary>
        /// The array a raw value holds, as a value array (a cell data array only when it is a value
        /// array too, else the cast throws). wasSingle tells whether a single value was made into an
        /// array, which neither is.
        /// </summary>
        public static IValueArray ConvertToValueArray(this RawValue value, out bool wasSingle)
        {
            wasSingle = false;
            return value.ActualValue<IValueArray>();
        }
    }
}
