/*
 * Axis whose segment values are plain strings, passed unchanged into and out of the raw variant
 * and appended as they are to value strings; it is never relative.
 */
using Sollavo.Core.Values.Proxy;
using System.Text;

namespace Sollavo.Core.UniformId
{
    public class UniformIdAxisString : UniformIdAxis
    {
        public UniformIdAxisString(int id, string axisName, string keyName) : base(id, axisName, keyName)
        {
        }

        public override TValue ToRawVariant<TValue>(object value)
        {
            // A non-string value throws InvalidCastException, while a null value passes through as
            // null.
            return ValueProxy<TValue>.Proxy.CreateValue((string)value);
        }

        public override object FromRawVariant<TValue>(TValue value)
        {
            return ValueProxy<TValue>.Proxy.ActualValue<string>(value);
        }

        public override void ValueString(object value, StringBuilder dest)
        {
            dest.Append((string)value);
        }

        public override bool IsRelative
        {
            get { return false; }
        }
    }
}
