/*
 * Maps a value representation type to a new proxy instance: CalcValue, string and byte[] each have
 * one, and any other type throws KeyNotFoundException. ValueProxy's static constructor calls this
 * and keeps the result for its TValue.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy.Implementation.ByteArray;
using Sollavo.Core.Values.Proxy.Implementation.CalcValue;
using Sollavo.Core.Values.Proxy.Implementation.String;

namespace Sollavo.Core.Values.Proxy
{
    public static class ValueProxyRegistry
    {
        public static IValueProxy<TValue> GetProxy<TValue>()
        {
            if (typeof (TValue) == typeof (CalcValue))
                return new CalcValueProxy() as IValueProxy<TValue>;

            if (typeof (TValue) == typeof (string))
                return new StringValueProxy() as IValueProxy<TValue>;

            if (typeof(TValue) == typeof(byte[]))
                return new ByteArrayValueProxy() as IValueProxy<TValue>;

            throw new KeyNotFoundException(
                "No Proxy registered for this value type: {0}".FormatWith(typeof (TValue)));
        }
    }
}
