using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy
{
	/// <summary>
	///		Provides the alternate behavior of scalar types in Local use values.  It is implemented
	///		by the runtime component.
	/// </summary>
	/// <remarks>
	///		Refers USED ValueProxy interfaces.
	///		For Value Object interface see IRuntimeValueCreator.
	/// <seealso cref="Sollavo.Runtime.Values.IRuntimeValueCreator"/>
	/// </remarks>
	/// <typeparam name="TValue">The common super-type of all "alternate" scalar
	///		value types</typeparam>
	public interface IRuntimeValueCreator<TValue>
		: IValueCreator<TValue>
		where TValue : class
	{
		/// <summary>
		/// These overloads add the runtime kinds, errors, references and lambdas, to the core value
		/// creator.
		/// </summary>
		TValue CreateValue(CalcValueError value);
		TValue CreateValue(IReference reference);
		TValue CreateValue(RuntimeLambda<TValue> lambda);

		/// <summary>
		/// Wraps a reference value so that it is treated as a reflected reference.
		/// </summary>
		TValue CreateReflectReference(TValue innerReference);
	}
}
