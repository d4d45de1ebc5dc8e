using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Active.Implementation
{
	/// <summary>
	///		Extension of the formula which provides methods to add to the formula after creation
	///		and facilitates implementation of a formula assembler class.  Permits formula
	///		modification with error checking.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IAssemblableFormula<TValue>
		: IRuntimeFormula<TValue>
		where TValue : class
	{
		/// <summary>
		/// Components are appended in the same postfix order a builder uses.
		/// </summary>
		void AddConstant(TValue value);
		void AddReference(IReference reference);
		/// <summary>
		/// numberOfArguments must match the number of earlier results the function consumes; this
		/// is what the error checking protects.
		/// </summary>
		void AddFunction(FunctionId functionId, IRuntimeFunction<TValue> function, int numberOfArguments);
	}
}
