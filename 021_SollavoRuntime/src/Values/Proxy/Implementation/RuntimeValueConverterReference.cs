/*
 * Converts a runtime value to an IReference. Only reference values succeed, and they are returned
 * as they are; errors and reflected values visit to null and so fail.
 */
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public class RuntimeValueConverterReference<TValue> : RuntimeValueConverterHelperNullable<TValue, IReference>
		where TValue : class
	{
		public override IReference Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			return value;
		}
	}
}
