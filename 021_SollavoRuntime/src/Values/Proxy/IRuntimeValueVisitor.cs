using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy
{
	/// <summary>
	///		Visitor interface for alternate scalar types.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	/// <typeparam name="TResult"></typeparam>
	public interface IRuntimeValueVisitor<in TContext, TValue, out TResult>
		: IValueVisitor<TContext, TValue, TResult>
		where TValue : class
	{
		TResult Visit(TContext context, CalcValueError value);
		TResult Visit(TContext context, IReference value);
		TResult Visit(TContext context, RuntimeLambda<TValue> value);
		/// <summary>
		/// Reflected references come through their own method, not through Visit with an
		/// IReference.
		/// </summary>
		TResult VisitReflected(TContext context, TValue value);
	}
}
