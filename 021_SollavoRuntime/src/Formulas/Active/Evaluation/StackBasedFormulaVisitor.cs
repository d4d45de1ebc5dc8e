/*
 * Drives postfix evaluation of a runtime formula. Constants and references are processed and
 * pushed, and a function consumes its argument count from the top of the stack and pushes one
 * result. A visitor-with-context does the processing of each kind of component and decides what a
 * stack item is.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Active.Evaluation
{
  public class StackBasedFormulaVisitor<TVisitorContext, TValue, TStackItem> : IRuntimeFormulaVisitor<TVisitorContext, TValue>
    where TValue : class
  {
    private readonly IFormulaVisitingStack<TStackItem> _stack;
    private readonly IStackFormulaVisitorWithContext<TVisitorContext, TValue, TStackItem> _visitorWithContext;

    public StackBasedFormulaVisitor(IFormulaVisitingStack<TStackItem> stack, IStackFormulaVisitorWithContext<TVisitorContext, TValue, TStackItem> visitorWithContext)
    {
      _stack = stack;
      _visitorWithContext = visitorWithContext;
    }

    /// <summary>
    /// Nothing is pushed for the formula header, so an empty formula leaves the stack unchanged.
    /// </summary>
    public void VisitFormula(TVisitorContext context, int numComponents)
    {
    }

    public void VisitValue(TVisitorContext context, TValue value)
    {
      _stack.Push(_visitorWithContext.ProcessValue(context, value));
    }

    public void VisitReference(TVisitorContext context, IReference reference)
    {
      _stack.Push(_visitorWithContext.ProcessReference(context, reference));
    }

    public void VisitFunction(TVisitorContext context, FunctionId functionId, IRuntimeFunction<TValue> function, int numArguments)
    {
      // The arguments are a view over the top numArguments slots, so the call must finish before
      // PopMultiple clears them; with stack [a,b,c] and two arguments the function sees [b,c] and
      // the stack becomes [a,result].
      TStackItem value = _visitorWithContext.ProcessFunction(context, functionId, function, numArguments, _stack.Peek(numArguments));
      _stack.PopMultiple(numArguments);
      _stack.Push(value);
    }

    public static TStackItem Visit(TVisitorContext context, IRuntimeFormula<TValue> formula, IStackFormulaVisitorWithContext<TVisitorContext, TValue, TStackItem> visitorWithContext)
    {
      FormulaVisitingStack<TStackItem> stack = new FormulaVisitingStack<TStackItem>();
      StackBasedFormulaVisitor<TVisitorContext, TValue, TStackItem> visitor = new StackBasedFormulaVisitor<TVisitorContext, TValue, TStackItem>(stack, visitorWithContext);
      formula.Accept(context, visitor);
      return stack.Pop();
    }
  }
}
