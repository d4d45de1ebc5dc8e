using System.Collections.Generic;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Functions
{
	/// <summary>
	///		Returned by the FunctionHelperHelper when asked to resolve
	///		a function name to a function implementation.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IRuntimeFunctionContext<TValue>
		: IRuntimeValueContext<TValue>
		, ICanResolveReferences<TValue>
		where TValue : class
	{
		// the parameters passed to the function may be altered in private
		// function-level fashion.  PriorFormulaValue, is provided, in case the function
		// needs to return the prior value, as for example (propagation).
		TValue PriorFormulaValue { get; }
	}

	/// <summary>
	/// Extends the name and id mapping with the implementations themselves.
	/// </summary>
	public interface IRuntimeFunctionLibrary<TValue>
		: IFunctionLibrary
		where TValue : class
	{
		IRuntimeFunction<TValue> Lookup(FunctionId id, bool throwIfNotFound);
		/// <summary>
		/// Registers a function under an id and a canonical name.
		/// </summary>
		IRuntimeFunction<TValue> Add(
			FunctionId id,
			string canonicalName,
			IRuntimeFunction<TValue> function
		);
		/// <summary>
		/// Obtain a fresh id here before calling Add, so ids do not clash with existing functions.
		/// </summary>
		FunctionId GetNewFunctionId();

		/// <summary>
		/// Each tuple holds the id, the canonical name and the implementation.
		/// </summary>
		IEnumerable<System.Tuple<FunctionId, string, IRuntimeFunction<TValue>>> AllFunctions { get; }
	}
}
