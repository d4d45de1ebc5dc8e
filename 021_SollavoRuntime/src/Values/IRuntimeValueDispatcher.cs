using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Values
{
	/// <summary>
	///		Second-level visiting dispatcher for values residing in value objects.
	/// </summary>
	/// <remarks>
	///		This double-dispatch to scalar types and the provided context can be used
	///		to specialize behavior.
	///
	///		Note that this interface allows the inversion of Visitor pattern to allow
	///		for the definition of the various cases in a single place separate from
	///		the class hierarchy objects.
	/// </remarks>
	public interface IRuntimeValueDispatcher<in TSource, TResult>
	{
		/// <summary>
		/// The context type is chosen for each call, so one dispatcher can serve many visitors.
		/// </summary>
		TResult Dispatch<TContext>(
				TContext context,
				IRuntimeVariantVisitor<TContext, TResult> visitor,
				TSource value);
	}
}
