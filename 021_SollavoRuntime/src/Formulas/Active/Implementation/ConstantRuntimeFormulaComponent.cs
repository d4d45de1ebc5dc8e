/*
 * Holds one constant of a runtime formula and reports it unchanged, as a value, to either kind of
 * visitor.
 */
using Sollavo.Runtime.Formulas.Static;

namespace Sollavo.Runtime.Formulas.Active.Implementation
{
  public class ConstantRuntimeFormulaComponent<TValue> : IRuntimeFormulaComponent<TValue>
    where TValue : class
  {
    private readonly TValue _value;

    public ConstantRuntimeFormulaComponent(TValue value)
    {
      _value = value;
    }

    /// <summary>
    /// Used during evaluation; the context is passed through untouched.
    /// </summary>
    public void Accept<TVisitContext>(TVisitContext context, IRuntimeFormulaVisitor<TVisitContext, TValue> visitorWithContext)
    {
      visitorWithContext.VisitValue(context, _value);
    }

    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      visitor.VisitValue(_value);
    }
  }
}
