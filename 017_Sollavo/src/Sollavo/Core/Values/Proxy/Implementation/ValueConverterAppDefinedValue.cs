/*
 * Converts only app-defined values, returning them unchanged. Strings and every other kind fail,
 * while an enhanced pair converts if its wrapped value is app-defined, through the base class's
 * unwrapping.
 */
namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterAppDefinedValue<TValue, TValueProxy> : CoreValueConverterHelper<TValue, AppDefinedValue<TValue>, TValueProxy>
        where TValueProxy : IValueProxy<TValue>
    {
        #region Method Overloading

        public override AppDefinedValue<TValue>? Visit(TValueProxy context, AppDefinedValue<TValue> value)
        {
            return value;
        }

        public override AppDefinedValue<TValue>? Visit(TValueProxy context, string value)
        {
            return null;
        }

        #endregion
    }
}
