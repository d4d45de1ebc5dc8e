using System.Collections.Generic;

namespace Sollavo.Runtime.Formulas
{
	/// <summary>
	///		Common interface for all stack that may be used as substitute
	///		in the FormulaVisitor.
	///		The formula visitor should avoid requiring other stuff to use a specific
	///		stack class it introduces itself.
	///		So each consumer of FormulaVisitor can use the kind of stack it prefers.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	/// <remarks>
	///		The consumer may prefer for example ISollavoStack which defines "Peek" so
	///		that here "Peek" is redefined to include the parameter "minCount".
	/// </remarks>
	public interface IFormulaVisitingStack<TValue>
	{
		/// <summary>
		/// Pop and Push work at the top of the stack, as with an ordinary stack.
		/// </summary>
		TValue Pop();
		void Push(TValue v);
		// "Peek" in the same manner as the Peek everywhere in SM
		void PopMultiple(int count);
		/// <summary>
		/// Returns at least minCount items from the top without removing them, so a function's
		/// arguments can be read before PopMultiple discards them.
		/// </summary>
		IList<TValue> Peek(int minCount);
		bool Empty { get; }
	}
}
