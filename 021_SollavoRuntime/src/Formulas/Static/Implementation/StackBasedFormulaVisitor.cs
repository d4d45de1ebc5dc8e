/*
 * Folds a static formula to one result by postfix evaluation. Values and references are mapped to
 * results and pushed, and each function maps the top argument-count results to one new result.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Static.Implementation
{
  public class StackBasedFormulaVisitor<TValue, TResult> : IFormulaVisitor<TValue>
  {
    private readonly IFormulaVisitingStack<TResult> _stack;
    private readonly IStackBasedFormulaVisitor<TValue, TResult> _visitor;

    public StackBasedFormulaVisitor(IFormulaVisitingStack<TResult> stack, IStackBasedFormulaVisitor<TValue, TResult> visitor)
    {
      _stack = stack;
      _visitor = visitor;
    }

    public static TResult Visit(IFormula<TValue> formula, IStackBasedFormulaVisitor<TValue, TResult> visitor)
    {
      FormulaVisitingStack<TResult> stack = new FormulaVisitingStack<TResult>();
      StackBasedFormulaVisitor<TValue, TResult> stackVisitor = new StackBasedFormulaVisitor<TValue, TResult>(stack, visitor);
      formula.Accept(stackVisitor);
      return stack.Pop();
    }

    public void VisitFormula(int numComponents)
    {
      // An empty formula is treated as the empty value, so Visit still has exactly one result to
      // pop.
      if (numComponents == 0)
        _stack.Push(_visitor.VisitValue(ValueProxy<TValue>.EmptyValue));
    }

    public void VisitValue(TValue value)
    {
      _stack.Push(_visitor.VisitValue(value));
    }

    public void VisitReference(IReference reference)
    {
      _stack.Push(_visitor.VisitReference(reference));
    }

    public void VisitFunction(FunctionId functionId, int numArguments)
    {
      // The argument view reads stack slots in place, so it is used before PopMultiple clears
      // them; for example, constants 2 and 3 followed by a two-argument function leave one item.
      TResult value = _visitor.VisitFunction(functionId, numArguments, _stack.Peek(numArguments));
      _stack.PopMultiple(numArguments);
      _stack.Push(value);
    }
  }
}
