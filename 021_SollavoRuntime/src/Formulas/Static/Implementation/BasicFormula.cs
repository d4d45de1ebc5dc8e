/*
 * A plain list-backed static formula that is both the formula and its own builder. Its builder
 * methods are explicit, so they are reached through the builder interface. Reserve must come first
 * because it creates the list, and a second Reserve discards the earlier components.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Static.Implementation
{
  public class BasicFormula<TValue> : IFormula<TValue>, IFormulaBuilder<TValue>
  {
    private IList<IFormulaComponent<TValue>> _components;

    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      // The count is reported first, then each component in stored order.
      visitor.VisitFormula(_components.Count);
      foreach (IFormulaComponent<TValue> detail in _components)
        detail.Accept(visitor);
    }

    void IFormulaBuilder<TValue>.Reserve(int numComponents)
    {
      _components = new List<IFormulaComponent<TValue>>(numComponents);
    }

    void IFormulaBuilder<TValue>.AddConstant(TValue value)
    {
      _components.Add(new ConstantFormulaComponent<TValue>(value));
    }

    void IFormulaBuilder<TValue>.AddReference(IReference reference)
    {
      _components.Add(new ReferenceFormulaComponent<TValue>(reference));
    }

    void IFormulaBuilder<TValue>.AddFunction(FunctionId functionId, int numberOfArguments)
    {
      _components.Add(new FunctionFormulaComponent<TValue>(functionId, numberOfArguments));
    }

    void IFormulaBuilder<TValue>.FinishFormula()
    {
    }

    public override string ToString()
    {
      return _components.JoinWithDelimiter("Formula[", ",", "]", false, ComponentToString);
    }

    private string ComponentToString(IFormulaComponent<TValue> arg)
    {
      return arg.ToString();
    }
  }
}
