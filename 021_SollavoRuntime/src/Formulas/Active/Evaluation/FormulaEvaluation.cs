/*
 * Evaluates a runtime formula to one value by walking its components in order with a stack-based
 * visitor. Constants are pushed, references are pushed as wrapped values, and each function
 * replaces its arguments on the stack with its result. The evaluator is also the function context,
 * so every function called during the walk can read the reference resolver, the element context
 * and the prior value. Evaluate stores those values in fields before the walk and overwrites them
 * on each call, so one instance evaluates one formula at a time.
 */
using System;
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Formulas.Active.Evaluation
{
  /// <summary>
  /// Caught by Evaluate, which then drops the partial stack and returns the runtime invalid-value
  /// error as the new value.
  /// </summary>
  public class FormulaEvaluationException : Exception
  {
    public FormulaEvaluationException()
    {
    }
  }

  public class FormulaEvaluator<TValue> : IFormulaEvaluator<TValue>, IStackFormulaVisitorWithContext<IRuntimeFunctionContext<TValue>, TValue, TValue>, IRuntimeFunctionContext<TValue>
    where TValue : class
  {
    private readonly IFormulaVisitingStack<TValue> _valueStack = new FormulaVisitingStack<TValue>();
    private readonly StackBasedFormulaVisitor<IRuntimeFunctionContext<TValue>, TValue, TValue> _visitor;
    private IReferenceValueResolver<TValue> _referenceValueResolver;
    private TValue _priorValue;
    private INavigableByUniformId _elementContext;

    public FormulaEvaluator(IReferenceValueResolver<TValue> referenceValueResolver)
    {
      _referenceValueResolver = referenceValueResolver;
      _visitor = new StackBasedFormulaVisitor<IRuntimeFunctionContext<TValue>, TValue, TValue>(_valueStack, this);
    }

    public FormulaEvaluationResult Evaluate(INavigableByUniformId elementContext, IRuntimeFormula<TValue> formula, TValue priorValue, out TValue newValue)
    {
      _priorValue = priorValue;
      _elementContext = elementContext;

      try
      {
        formula.Accept(this, _visitor);
        // An empty stack means the formula pushed nothing, for example a formula with no
        // components, so the prior value is kept and reported as NoValueReturned.
        if (_valueStack.Empty)
        {
          newValue = _priorValue;
          return FormulaEvaluationResult.NoValueReturned;
        }
        newValue = _valueStack.Pop();
        return FormulaEvaluationResult.ValueUncompared;
      }
      catch (FormulaEvaluationException)
      {
        // Clears the operands left by the failed walk, because the same stack is reused by the
        // next Evaluate on this instance.
        while (!_valueStack.Empty)
          _valueStack.Pop();
        newValue = RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
        return FormulaEvaluationResult.ValueUncompared;
      }
    }

    public TValue ProcessValue(IRuntimeFunctionContext<TValue> context, TValue value)
    {
      return value;
    }

    public TValue ProcessReference(IRuntimeFunctionContext<TValue> context, IReference reference)
    {
      // The reference is wrapped as a value rather than resolved here; the resolver stays
      // reachable through ReferenceResolver on this context.
      return RuntimeValueProxy<TValue>.Proxy.CreateValue(reference);
    }

    public TValue ProcessFunction(IRuntimeFunctionContext<TValue> context, FunctionId functionId, IRuntimeFunction<TValue> function, int numArguments, IList<TValue> arguments)
    {
      return function.Call(context, numArguments, arguments);
    }

    IReferenceValueResolver<TValue> ICanResolveReferences<TValue>.ReferenceResolver
    {
      get { return _referenceValueResolver; }
    }

    INavigableByUniformId IRuntimeValueContext<TValue>.FunctionContext
    {
      get { return _elementContext; }
    }

    TValue IRuntimeFunctionContext<TValue>.PriorFormulaValue
    {
      get { return _priorValue; }
    }
  }
}
