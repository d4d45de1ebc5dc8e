using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy
{
	/// <summary>
	///		Provides the alternate behavior of scalar types in Local use values.  It is implemented
	///		by the runtime component.
	/// </summary>
	/// <remarks>
	///		Refers USED ValueProxy interface.
	///		For Value Object interface see IRuntimeValueCreator.
	/// <seealso cref="Sollavo.Runtime.Values.IRuntimeValueCreator"/>
	/// </remarks>
	/// <typeparam name="TValue">The common super-type of all "alternate" scalar
	///		value types</typeparam>
	public interface IRuntimeValueProxy<TValue>
		: IValueProxy<TValue>, IRuntimeValueCreator<TValue>
		where TValue : class
	{
		/// <summary>
		/// These predicates each test one runtime variant kind.
		/// </summary>
		bool IsError(TValue value);
		bool IsResolvable(TValue value);
		bool IsReference(TValue value);
		bool IsEnumerableReference(TValue value);
		bool IsCellDataArray(TValue value);
		bool IsValueArray(TValue value);
		bool IsArrayRef(TValue value);
		bool IsReflectedReference(TValue value);
		bool IsLambda(TValue lambda);

		/// <summary>
		/// Dispatches value to the visitor method that matches its kind.
		/// </summary>
		TResult Accept<TContext, TResult>(
			TContext context,
			TValue value,
			IRuntimeValueVisitor<TContext, TValue, TResult> visitor);
	}
}
