/*
 * Stores a runtime formula as an ordered list of components in postfix order and replays them to a
 * visitor after announcing how many there are. It can be filled from a component sequence, which
 * is copied on construction, or piece by piece through the assembly methods. Those methods wrap
 * each constant, reference or function in its component type.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Active.Implementation
{
  public class RuntimeFormula<TValue> : IRuntimeFormula<TValue>, IAssemblableFormula<TValue>
    where TValue:class
  {
    private readonly List<IRuntimeFormulaComponent<TValue>> _components = new List<IRuntimeFormulaComponent<TValue>>();

    public RuntimeFormula()
    {
    }

    public RuntimeFormula(IEnumerable<IRuntimeFormulaComponent<TValue>> components)
    {
      _components = components.ToList();
    }

    public void AddComponent(IRuntimeFormulaComponent<TValue> component)
    {
      _components.Add(component);
    }

    public void Accept<TVisitContext>(TVisitContext context, IRuntimeFormulaVisitor<TVisitContext, TValue> visitorWithContext)
    {
      // The count goes first so visitors can prepare, for example a builder reserving space or a
      // copier counting down to the last component.
      visitorWithContext.VisitFormula(context, _components.Count);
      foreach (IRuntimeFormulaComponent<TValue> component in _components)
        component.Accept(context, visitorWithContext);
    }

    public void AddConstant(TValue value)
    {
      AddComponent(new ConstantRuntimeFormulaComponent<TValue>(value));
    }

    public void AddReference(IReference reference)
    {
      AddComponent(new ReferenceRuntimeFormulaComponent<TValue>(reference));
    }

    public void AddFunction(FunctionId functionId, IRuntimeFunction<TValue> function, int numberOfArguments)
    {
      AddComponent(new FunctionRuntimeFormulaComponent<TValue>(functionId, function, numberOfArguments));
    }

    /// <summary>
    /// Nothing needs finishing; the list is usable as soon as components are added.
    /// </summary>
    public void DoneAdding()
    {
    }

    public void Accept(IFormulaVisitor<TValue> visitor)
    {
      visitor.VisitFormula(_components.Count);
      foreach (IRuntimeFormulaComponent<TValue> component in _components)
        component.Accept(visitor);
    }
  }
}
