/*
 * One constant in a static formula; visitors get the stored value as is, and its text form wraps
 * the value proxy's debug string in Const(...).
 */
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Formulas.Static.Implementation
{
  public class ConstantFormulaComponent<TValue> : IFormulaComponent<TValue>
  {
    private readonly TValue _value;

    public ConstantFormulaComponent(TValue value)
    {
      _value = value;
    }

    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      visitor.VisitValue(_value);
    }

    public override string ToString()
    {
      return "Const(" + ValueProxy<TValue>.Proxy.ToDebugString(_value) + ")";
    }
  }
}
