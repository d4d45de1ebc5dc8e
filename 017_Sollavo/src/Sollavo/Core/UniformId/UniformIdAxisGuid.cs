/*
 * Axis whose segment values are Guids: the raw variant carries the Guid itself, and the value
 * string uses the N format of 32 hex digits without hyphens.
 */
using System;
using Sollavo.Core.Values.Proxy;
using System.Text;

namespace Sollavo.Core.UniformId
{
    public class UniformIdAxisGuid : UniformIdAxis
    {
        public UniformIdAxisGuid(int id, string axisName, string keyName) : base(id, axisName, keyName)
        {
        }

        /// <summary>
        /// Throws InvalidCastException if value is not a boxed Guid.
        /// </summary>
        public override TValue ToRawVariant<TValue>(object value)
        {
            return ValueProxy<TValue>.Proxy.CreateValue((Guid)value);
        }

        public override object FromRawVariant<TValue>(TValue value)
        {
            return ValueProxy<TValue>.Proxy.ActualValue<Guid>(value);
        }

        public override void ValueString(object value, StringBuilder dest)
        {
            dest.Append(((Guid)value).ToString("N"));
        }

        public override bool IsRelative
        {
            get { return false; }
        }
    }
}
