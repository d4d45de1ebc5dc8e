/*
 * Holds one reference of a runtime formula and passes it as is to either kind of visitor; any
 * duplicating or resolving is left to the visitor.
 */
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Active.Implementation
{
  public class ReferenceRuntimeFormulaComponent<TValue> : IRuntimeFormulaComponent<TValue>
    where TValue : class
  {
    private readonly IReference _reference;

    public ReferenceRuntimeFormulaComponent(IReference reference)
    {
      _reference = reference;
    }

    public void Accept<TVisitContext>(TVisitContext context, IRuntimeFormulaVisitor<TVisitContext, TValue> visitorWithContext)
    {
      visitorWithContext.VisitReference(context, _reference);
    }

    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      visitor.VisitReference(_reference);
    }
  }
}
