/*
 * Builds one BasicFormula by forwarding each builder call to it, then hands the formula to a
 * callback when FinishFormula runs.
 */
using System;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Formulas.Static.Implementation
{
  public class BasicFormulaBuilder<TValue> : IFormulaBuilder<TValue>
  {
    private readonly Action<IFormula<TValue>> _onFormulaFinished;
    private readonly BasicFormula<TValue> _formula;

    public BasicFormulaBuilder(Action<IFormula<TValue>> onFormulaFinished)
    {
      _onFormulaFinished = onFormulaFinished;
      _formula = new BasicFormula<TValue>();
    }

    /// <summary>
    /// Each forwarder casts to the builder interface because BasicFormula implements those methods
    /// explicitly.
    /// </summary>
    public void Reserve(int numComponents)
    {
      ((IFormulaBuilder<TValue>)_formula).Reserve(numComponents);
    }

    public void AddConstant(TValue value)
    {
      ((IFormulaBuilder<TValue>)_formula).AddConstant(value);
    }

    public void AddReference(IReference reference)
    {
      ((IFormulaBuilder<TValue>)_formula).AddReference(reference);
    }

    public void AddFunction(FunctionId functionId, int numberOfArguments)
    {
      ((IFormulaBuilder<TValue>)_formula).AddFunction(functionId, numberOfArguments);
    }

    public void FinishFormula()
    {
      // The same formula instance is passed every time, so one builder yields one formula, and
      // later adds change the object already handed out.
      _onFormulaFinished(_formula);
    }
  }
}
