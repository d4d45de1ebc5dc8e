/*
 * One function call in a static formula, holding only the function id and the argument count, not
 * the function itself.
 */
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Formulas.Static.Implementation
{
  public class FunctionFormulaComponent<TValue> : IFormulaComponent<TValue>
  {
    private readonly FunctionId _functionId;
    private readonly int _numberOfArguments;

    public FunctionFormulaComponent(FunctionId functionId, int numberOfArguments)
    {
      _functionId = functionId;
      _numberOfArguments = numberOfArguments;
    }

    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      visitor.VisitFunction(_functionId, _numberOfArguments);
    }

    public override string ToString()
    {
      // For id 7 with 2 arguments the text is Function[FuncId7](2).
      return "Function[" + _functionId + "](" + _numberOfArguments + ")";
    }
  }
}
