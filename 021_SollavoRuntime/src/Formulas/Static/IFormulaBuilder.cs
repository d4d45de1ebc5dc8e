using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Static
{
	/// <summary>
	///		Common interface of formula builders.  These implement
	///		the BUILDER PATTERN.
	/// </summary>
	/// <remarks>
	///		Note that the BUILDER PATTERN specifies that you call the
	///		formula builder to produce the product.  We slightly vary
	///		this pattern to allow multiple client code parties to
	///		produce formula objects using the same formula builder.
	///		
	///		This consequential variation in the pattern is implemented
	///		by the FormulaSlot object.
	/// </remarks>
	/// <typeparam name="TValue"></typeparam>
	public interface IFormulaBuilder<in TValue>
	{
		/// <summary>
		/// Only sizes storage in advance; no component is added.
		/// </summary>
		void Reserve(int numComponents);
		void AddConstant(TValue value);
		void AddReference(IReference reference);
		/// <summary>
		/// Add the arguments first, then the function with their count; a postfix formula such as
		/// "1 2 +" is AddConstant(1), AddConstant(2), AddFunction(plus, 2).
		/// </summary>
		void AddFunction(FunctionId functionId, int numberOfArguments);
		// note that a function may have the same value as
		// any other integer argument, unfortunately.
		void FinishFormula();
	}

  /// <summary>
  /// Holds at most one formula, which is created through a builder and removed by DeleteFormula.
  /// </summary>
  public interface IFormulaSlot<TValue>
  {
    IFormula<TValue> Formula { get; }
    /// <summary>
    /// Gives a builder whose finished product becomes this slot's Formula.
    /// </summary>
    IFormulaBuilder<TValue> CreateFormula();
    void DeleteFormula();
  }
}
