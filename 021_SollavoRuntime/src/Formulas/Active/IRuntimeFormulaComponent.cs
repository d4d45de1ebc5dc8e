using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Active
{
	/// <summary>
	///		Components present in an active formula.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IRuntimeFormulaComponent<TValue> where TValue : class
	{
		/// <summary>
		/// The visit context is a type parameter of the method, not of the interface, so one
		/// component can be walked under different context types.
		/// </summary>
		void Accept<TVisitContext>(
			TVisitContext context,
			IRuntimeFormulaVisitor<TVisitContext, TValue> visitorWithContext
		);
		/// <summary>
		/// This overload takes the static visitor, so runtime components can also be walked by code
		/// that knows nothing of runtime functions.
		/// </summary>
		void Accept(IFormulaVisitor<TValue> context);
	}

	/// <summary>
	///		Visitor pattern for IRuntimeFormulaComponent
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IRuntimeFormulaVisitor<TValue> where TValue : class
	{
		/// <summary>
		/// Unlike the static visitor, VisitFunction also passes the resolved IRuntimeFunction, so
		/// the visitor can call it without another library lookup.
		/// </summary>
		void VisitFormula(int numComponents);
		void VisitValue(TValue value);
		void VisitReference(IReference reference);
		void VisitFunction(
			FunctionId functionId,
			IRuntimeFunction<TValue> function,
			int numArguments
		);
	}

  /// <summary>
  ///		The "with context" alternative is needed because the standard Visitor
  ///		Pattern must not be used to its fullest extent.  Specifically because
  ///		the FormulaVisitor will need to call "Accept<context>" with the
  ///		context type known only to the specific implementations (lambdas will
  ///		need to have their own context type differing from that required/expected
  ///		by their execution environment).
  /// </summary>
  /// <typeparam name="TValue"></typeparam>
  public interface IRuntimeFormulaVisitor<in TVisitContext, TValue> where TValue : class
  {
    /// <summary>
    /// Each call passes the context explicitly, so one visitor instance can serve several contexts
    /// at once.
    /// </summary>
    void VisitFormula(TVisitContext context, int numComponents);
    void VisitValue(TVisitContext context, TValue value);
    void VisitReference(TVisitContext context, IReference reference);
    /// <summary>
    /// numArguments tells how many earlier results on the visitor's stack belong to this call.
    /// </summary>
    void VisitFunction(
			TVisitContext context,
			FunctionId functionId,
			IRuntimeFunction<TValue> function,
			int numArguments
		);
  }

	/// <summary>
	///		Formula that is executable and can return its value.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IRuntimeFormula<TValue>
		: IFormula<TValue>
		where TValue : class
	{
		/// <summary>
		/// This is how evaluators walk a runtime formula with their own context type.
		/// </summary>
		void Accept<TVisitContext>(
			TVisitContext context,
			IRuntimeFormulaVisitor<TVisitContext, TValue> visitorWithContext
		);
	}
}
