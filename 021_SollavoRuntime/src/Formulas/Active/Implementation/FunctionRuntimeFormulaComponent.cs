/*
 * Holds one function call of a runtime formula: its id, the function object already looked up, and
 * how many arguments it takes from the evaluation stack.
 */
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Formulas.Active.Implementation
{
  public class FunctionRuntimeFormulaComponent<TValue> : IRuntimeFormulaComponent<TValue>
    where TValue:class
  {
    private readonly FunctionId _functionId;
    private readonly IRuntimeFunction<TValue> _function;
    private readonly int _numberOfArguments;

    public FunctionRuntimeFormulaComponent(FunctionId functionId, IRuntimeFunction<TValue> function, int numberOfArguments)
    {
      _functionId = functionId;
      _function = function;
      _numberOfArguments = numberOfArguments;
    }

    public void Accept<TVisitContext>(TVisitContext context, IRuntimeFormulaVisitor<TVisitContext, TValue> visitorWithContext)
    {
      visitorWithContext.VisitFunction(context, _functionId, _function, _numberOfArguments);
    }

    /// <summary>
    /// The static visitor receives only the id and the argument count, so the function object is
    /// not carried over when the formula is copied this way.
    /// </summary>
    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      visitor.VisitFunction(_functionId, _numberOfArguments);
    }
  }
}
