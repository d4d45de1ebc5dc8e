using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using System.Collections.Generic;

namespace Sollavo.Runtime.Formulas.Static
{
	/// <summary>
	///		Visitor pattern definition for visiting formula components.
	/// </summary>
	/// <remarks>
	///		Note that the sequence in which formula components are visited
	///		is NOT the same as the formula array order.  These visitors are
	///		designed to simulate a program stack upon which 'values'
	///		(substituting for references and functions)
	///		are pushed.  Functions are visited according to the CAN Language,
	///		and are assumed to
	///		consume all of the parameters on the stack, to produce one result
	///		to be pushed on the stack.
	/// </remarks>
	public interface IFormulaVisitor<in TValue>
	{
		/// <summary>
		///		Called when a new formula is being traversed.
		///		Indicates the number of components in the formula.
		/// </summary>
		/// <param name="numComponents"></param>
		void VisitFormula(int numComponents);

		/// <summary>
		///		Called when a constant is visited in the formula.
		/// </summary>
		/// <param name="value"></param>
		void VisitValue(TValue value);

		/// <summary>
		///		Called when a reference is visited in the formula.
		/// </summary>
		/// <param name="reference"></param>
		void VisitReference(IReference reference);

		/// <summary>
		///		Called when a function is visited in the formula.
		/// </summary>
		/// <param name="functionId"></param>
		/// <param name="numArguments"></param>
		void VisitFunction(FunctionId functionId, int numArguments);
	}

	/// <summary>
	///		Base interface for all formulas.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IFormula<out TValue>
	{
		/// <summary>
		/// The visitor receives components in stack order: every argument is visited before the
		/// function that uses it.
		/// </summary>
		void Accept(IFormulaVisitor<TValue> visitor);
	}

	/// <summary>
	///		Stack-based variant of the formula visitor: each visit produces a result,
	///		and functions receive the results of their arguments.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	/// <typeparam name="TResult"></typeparam>
	public interface IStackBasedFormulaVisitor<in TValue, TResult>
	{
		/// <summary>
		/// The results are gathered by the caller, so implementations keep no stack of their own.
		/// </summary>
		TResult VisitFormula(int numComponents);
		TResult VisitValue(TValue value);
		TResult VisitReference(IReference reference);
		/// <summary>
		/// arguments holds the numArguments results already produced for this call, in formula
		/// order.
		/// </summary>
		TResult VisitFunction(FunctionId functionId, int numArguments, IList<TResult> arguments);
	}
}
