/*
 * Turns a static formula into a runtime formula tied to one calculation context by visiting it.
 * Each reference is duplicated relative to that context, each function is re-added by id and
 * looked up in the library, and constants are copied. Constants that are lambdas are instantiated
 * afresh, and their own formula is copied with its references and nested lambdas duplicated the
 * same way. A countdown of remaining components decides when the formula is finished, so Formula
 * stays unset until the last component has been visited.
 */
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Formulas.Active;
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Formulas
{
  public class CalcContextFormulaBuilder<TValue> : IFormulaVisitor<TValue>
    where TValue:class
  {
    private readonly IReferenceCreator _referenceCreator;
    private readonly IUniformId _context;
    private readonly IRuntimeFunctionLibrary<TValue> _functionLibrary;
    private readonly GenericFormulaBuilder<TValue> _builder;
    private IRuntimeFormula<TValue> _formula;
    /// <summary>
    /// Number of components still expected; when it reaches zero, FinishFormula builds the result.
    /// </summary>
    private int _componentsRemaining;

    public CalcContextFormulaBuilder(IReferenceCreator referenceCreator, IUniformId context, IRuntimeFunctionLibrary<TValue> functionLibrary)
    {
      _referenceCreator = referenceCreator;
      _context = context;
      _functionLibrary = functionLibrary;
      _builder = new GenericFormulaBuilder<TValue>(functionLibrary);
    }

    public IRuntimeFormula<TValue> Formula
    {
      get { return _formula; }
    }

    public void VisitFormula(int numComponents)
    {
      _componentsRemaining = numComponents;
      _builder.StartFormula();
      // A formula with zero components is finished at once, which gives an empty runtime formula.
      CheckEndFormula();
    }

    private void CheckEndFormula()
    {
      if (_componentsRemaining == 0)
        _formula = _builder.FinishFormula();
    }

    public void VisitValue(TValue value)
    {
      if (RuntimeValueProxy<TValue>.Proxy.IsLambda(value))
        value = InstantiateLambda(value);
      _builder.AddConstant(value);
      _componentsRemaining--;
      CheckEndFormula();
    }

    private TValue InstantiateLambda(TValue value)
    {
      // The copy keeps the argument list and the match flag, and its formula is rebuilt through a
      // duplicating visitor, so each lambda value gets its own runtime formula for this context.
      RuntimeLambda<TValue> lambda = RuntimeValueProxy<TValue>.Proxy.ActualValue<RuntimeLambda<TValue>>(value);
      RuntimeLambda<TValue> duplicateLambda = new RuntimeLambda<TValue>(lambda.Arguments);
      duplicateLambda.IsMatchLambda = lambda.IsMatchLambda;
      IFormulaBuilder<TValue> builder = duplicateLambda.GetBuilder();
      DuplicateFormulaVisitor<TValue,TValue> visitor = new DuplicateFormulaVisitor<TValue, TValue>(DuplicateReference, DuplicateConstant, builder);
      lambda.Formula.Accept(visitor);
      builder.FinishFormula();
      duplicateLambda.BuildRuntimeFormula(_referenceCreator, _context, _functionLibrary);
      return RuntimeValueProxy<TValue>.Proxy.CreateValue(duplicateLambda);
    }

    private TValue DuplicateConstant(TValue value)
    {
      // Lambdas nested inside a lambda's formula are instantiated recursively through
      // InstantiateLambda.
      if (RuntimeValueProxy<TValue>.Proxy.IsLambda(value))
        value = InstantiateLambda(value);
      return value;
    }

    private IReference DuplicateReference(IReference reference)
    {
      return ReferenceExtensions.DuplicateReference(_referenceCreator, _context, reference);
    }

    public void VisitReference(IReference reference)
    {
      _builder.AddReference(DuplicateReference(reference));
      _componentsRemaining--;
      CheckEndFormula();
    }

    public void VisitFunction(FunctionId functionId, int numArguments)
    {
      _builder.AddFunction(functionId, numArguments);
      _componentsRemaining--;
      CheckEndFormula();
    }
  }
}
