/*
 * Pairs a value with extra data of the same type; uniform ids use the extra data for the axis
 * number of each raw segment.
 */
namespace Sollavo.Core.Values.Proxy
{
    public static class EnhancedValue
    {
        public static EnhancedValue<T> Create<T>(T value, T extraData)
        {
            return new EnhancedValue<T>(value, extraData);
        }
    }

    public struct EnhancedValue<TValue>
    {
        private TValue _value;
        private TValue _extraData;

        public EnhancedValue(TValue value, TValue extraData)
        {
            _extraData = extraData;
            _value = value;
        }

        /// <summary>
        /// Because this is a struct, setting Value or ExtraData on a copy leaves the value it was
        /// copied from unchanged.
        /// </summary>
        public TValue Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public TValue ExtraData
        {
            get { return _extraData; }
            set { _extraData = value; }
        }

        public override string ToString()
        {
            return "EnhancedValue({0})[{1}]".FormatWith(ValueProxy<TValue>.Proxy.ToDebugString(_value)
                ,ValueProxy<TValue>.Proxy.ToDebugString(_extraData));
        }
    }
}
