/*
 * Collects runtime formula components in the order they are added and wraps them in a
 * RuntimeFormula. When only a name or an id is given, functions are looked up in the function
 * library. StartFormula must run first because it creates the list the add methods write to, and
 * calling it again starts an empty list.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Formulas.Active.Implementation;

namespace Sollavo.Runtime.Formulas.Active
{
  internal class GenericFormulaBuilder<TValue>
    where TValue : class
  {
    private List<IRuntimeFormulaComponent<TValue>> _components;
    private readonly IRuntimeFunctionLibrary<TValue> _functionLibrary;

    internal GenericFormulaBuilder(IRuntimeFunctionLibrary<TValue> functionLibrary)
    {
      _functionLibrary = functionLibrary;
    }

    private void AddComponent(IRuntimeFormulaComponent<TValue> component)
    {
      _components.Add(component);
    }

    public void StartFormula()
    {
      _components = new List<IRuntimeFormulaComponent<TValue>>();
    }

    public void AddFunction(string name, int numberOfArguments)
    {
      // The name is first turned into an id and the id is then looked up, so both overloads end in
      // the same kind of component.
      FunctionId functionId = _functionLibrary.GetFunctionId(name, true);
      AddFunction(functionId, _functionLibrary.Lookup(functionId, true), numberOfArguments);
    }

    public void AddFunction(FunctionId functionId, int numberOfArguments)
    {
      AddFunction(functionId, _functionLibrary.Lookup(functionId, true), numberOfArguments);
    }

    public IRuntimeFormula<TValue> FinishFormula()
    {
      // RuntimeFormula copies the list, so adds made before the next StartFormula do not change
      // the returned formula.
      return new RuntimeFormula<TValue>(_components);
    }

    public void AddFunction(FunctionId functionId, IRuntimeFunction<TValue> function, int numberOfArguments)
    {
      AddComponent(new FunctionRuntimeFormulaComponent<TValue>(functionId, function, numberOfArguments));
    }

    public void AddConstant(TValue value)
    {
      AddComponent(new ConstantRuntimeFormulaComponent<TValue>(value));
    }

    public void AddReference(IReference reference)
    {
      AddComponent(new ReferenceRuntimeFormulaComponent<TValue>(reference));
    }
  }
}
