/*
 * Offers two styles of conversion: a ref error flag, or TryConvert's boolean result with an out
 * value.
 */
namespace Sollavo.Core.Values.Proxy.Implementation
{
	public interface IValueConverterHelper<in TContext, in TValue, TResult>
	{
		TResult ConvertValue(TContext context, TValue value, ref bool gotError);
		bool TryConvert(TContext context, TValue value, out TResult result);
	}
}
