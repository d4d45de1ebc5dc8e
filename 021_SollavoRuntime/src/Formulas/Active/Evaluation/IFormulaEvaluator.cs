using System.Collections.Generic;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Active.Evaluation
{
  /// <summary>
  ///		Factors out the "interface" of a formula evaluator, as seen by
  ///		formula client code.  Used to be able to create alternate formula
  ///		evaluators for test purposes.
  /// </summary>
  /// <typeparam name="TValue"></typeparam>
  public interface IFormulaEvaluator<TValue>
    where TValue : class
  {
    /// <summary>
    /// The return value says whether newValue should be applied or compared with priorValue; with
    /// NoValueReturned newValue is to be ignored.
    /// </summary>
    FormulaEvaluationResult Evaluate(
      INavigableByUniformId elementContext,
      IRuntimeFormula<TValue> formula,
      TValue priorValue,
      out TValue newValue
    );
  }

	/// <summary>
	/// Each Process method returns a stack item, and ProcessFunction receives the items already
	/// produced for its arguments.
	/// </summary>
	public interface IStackFormulaVisitorWithContext<in TVisitorContext, TValue, TStackItem>
		where TValue : class
	{
		TStackItem ProcessValue(TVisitorContext context, TValue value);
		TStackItem ProcessReference(TVisitorContext context, IReference reference);
		/// <summary>
		/// arguments holds numArguments items in formula order.
		/// </summary>
		TStackItem ProcessFunction(
			TVisitorContext context,
			FunctionId functionId,
			IRuntimeFunction<TValue> function,
			int numArguments,
			IList<TStackItem> arguments
		);
	}
}
