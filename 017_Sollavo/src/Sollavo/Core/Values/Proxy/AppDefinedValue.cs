/*
 * Pairs a value with an application-defined type number in an immutable struct; the static Create
 * infers the value type, and ToString gives debug text showing the number and the value as
 * formatted by the proxy for TValue.
 */
namespace Sollavo.Core.Values.Proxy
{
    public static class AppDefinedValue
    {
        public static AppDefinedValue<T> Create<T>(int type, T value)
        {
            return new AppDefinedValue<T>(type, value);
        }
    }

    public struct AppDefinedValue<TValue>
    {
        private readonly int _appTypeNum;
        private readonly TValue _value;

        public AppDefinedValue(int type, TValue value)
        {
            _appTypeNum = type;
            _value = value;
        }

        public int AppTypeNum
        {
            get { return _appTypeNum; }
        }

        public TValue Value
        {
            get { return _value; }
        }

        public override string ToString()
        {
            return "AppValue({0},{1})".FormatWith(_appTypeNum, ValueProxy<TValue>.Proxy.ToDebugString(_value));
        }
    }
}
