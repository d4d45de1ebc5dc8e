/*
 * Converts values to bool: numbers are true when non-zero, bool passes through, and Unset or Empty
 * become false.
 */
namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterBool<TValue, TValueProxy> : CoreValueConverterHelper<TValue, bool, TValueProxy>
        where TValueProxy : IValueProxy<TValue>
    {
        #region Method Overloading

        public override bool? Visit(TValueProxy context, double value)
        {
            return value != 0.0;
        }

        public override bool? Visit(TValueProxy context, int value)
        {
            return value != 0;
        }

        public override bool? Visit(TValueProxy context, string value)
        {
            // Only the first character counts, so "1", "True" and "t" give true, while "0", "yes"
            // and null or empty give false.
            if (string.IsNullOrEmpty(value))
                return false;

            var initialValue = value[0];

            if (initialValue == '1' || initialValue == 'T' || initialValue == 't')
                return true;

            return false;
        }

        public override bool? Visit(TValueProxy context, bool value)
        {
            return value;
        }

        public override bool? Visit(TValueProxy context, decimal value)
        {
            return value != 0;
        }

        public override bool? VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            // The sentinel and any other special kind fall through to null, so they fail. Kinds
            // not overridden here, such as Guid or DateTime, fail through the base class.
            switch (specialType)
            {
                case VariantTypeNum.Unset:
                case VariantTypeNum.Empty:
                    return false;
            }

            return null;
        }

        #endregion
    }
}
