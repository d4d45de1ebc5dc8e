/*
 * Returns a new runtime proxy instance on each call, chosen by the representation type TValue.
 * CalcValue, string and byte[] are supported, and any other TValue throws KeyNotFoundException
 * naming that type.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy.Implementation.ByteArray;
using Sollavo.Runtime.Values.Proxy.Implementation.CalcValue;
using Sollavo.Runtime.Values.Proxy.Implementation.String;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public static class RuntimeValueProxyRegistry
	{
		public static IRuntimeValueProxy<TValue> GetProxy<TValue>() where TValue : class
		{
			// The check is an exact type comparison, so subclasses of a supported type do not
			// match. Each cast is valid because the branch has already fixed TValue.
			if (typeof(TValue) == typeof(Sollavo.Core.Values.Proxy.CalcValue))
				return (IRuntimeValueProxy<TValue>)new RuntimeCalcValueProxy();
			if (typeof(TValue) == typeof(string))
				return (IRuntimeValueProxy<TValue>)new RuntimeStringValueProxy();
			if (typeof(TValue) == typeof(byte[]))
				return (IRuntimeValueProxy<TValue>)new RuntimeByteArrayValueProxy();
			throw new KeyNotFoundException("No Proxy registered for this value type: {0}".FormatWith(typeof(TValue)));											   
		}
	}
}
