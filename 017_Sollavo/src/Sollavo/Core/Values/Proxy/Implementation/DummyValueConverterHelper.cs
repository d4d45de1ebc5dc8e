/*
 * Supports no conversion at all: ConvertValue always raises the error flag and returns
 * default(TResult), and TryConvert always returns false with a default result. It never touches
 * the proxy or any visitor.
 */
namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class DummyValueConverterHelper<TValue, TValueProxy, TResult> : IValueConverterHelper<TValueProxy, TValue, TResult>
    {
        #region IValueConverterHelper<TValueProxy,TValue,TResult> Members

        public TResult ConvertValue(TValueProxy context, TValue value, ref bool gotError)
        {
            gotError = true;

            return default(TResult);
        }

        public bool TryConvert(TValueProxy context, TValue value, out TResult result)
        {
            result = default(TResult);

            return false;
        }

        #endregion
    }
}
