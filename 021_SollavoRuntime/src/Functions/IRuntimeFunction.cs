using System.Collections.Generic;

namespace Sollavo.Runtime.Functions
{
	/// <summary>
	///		The value returned by a function helper lookup.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IRuntimeFunction<TValue>
		where TValue : class
	{
		/// <summary>
		/// arguments holds values already evaluated, and numberOfArguments tells how many of them
		/// the call uses.
		/// </summary>
		TValue Call(
			IRuntimeFunctionContext<TValue> context,
			int numberOfArguments,
			IList<TValue> arguments
		);
	}
}
