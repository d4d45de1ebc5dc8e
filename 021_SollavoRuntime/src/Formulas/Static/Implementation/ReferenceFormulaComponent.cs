/*
 * One reference in a static formula, passed unchanged to visitors and shown as Reference(...)
 * around the reference's own text.
 */
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Static.Implementation
{
  public class ReferenceFormulaComponent<TValue> : IFormulaComponent<TValue>
  {
    private readonly IReference _reference;

    public ReferenceFormulaComponent(IReference reference)
    {
      _reference = reference;
    }

    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      visitor.VisitReference(_reference);
    }

    public override string ToString()
    {
      return "Reference(" + _reference + ")";
    }
  }
}
