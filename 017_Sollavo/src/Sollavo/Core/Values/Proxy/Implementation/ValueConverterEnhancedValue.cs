/*
 * Converts only enhanced pairs, returning the whole pair with its extra data. This override
 * replaces the base class's unwrapping, and strings and all other kinds fail.
 */
namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterEnhancedValue<TValue, TValueProxy> : CoreValueConverterHelper<TValue, EnhancedValue<TValue>, TValueProxy>
        where TValueProxy : IValueProxy<TValue>
    {
        #region Method Overloading

        public override EnhancedValue<TValue>? Visit(TValueProxy context, EnhancedValue<TValue> value)
        {
            return value;
        }

        public override EnhancedValue<TValue>? Visit(TValueProxy context, string value)
        {
            return null;
        }

        #endregion
    }
}
