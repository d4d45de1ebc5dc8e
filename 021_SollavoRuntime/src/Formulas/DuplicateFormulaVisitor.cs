/*
 * Copies a formula component by component into a builder. Constants and references pass through
 * replaceable conversion delegates, while function ids and argument counts go across unchanged.
 * The source value type may differ from the destination type because the constant delegate does
 * the conversion.
 */
using System;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Formulas
{
  public class DuplicateFormulaVisitor<TSrcValue, TDstValue> : IFormulaVisitor<TSrcValue>
    where TSrcValue:class
    where TDstValue:class
  {
    private readonly IFormulaBuilder<TDstValue> _builder;

    public DuplicateFormulaVisitor(Func<IReference,IReference> duplicateReference, Func<TSrcValue,TDstValue> duplicateConstant, IFormulaBuilder<TDstValue> builder)
    {
      DuplicateReference = duplicateReference;
      DuplicateConstant = duplicateConstant;
      _builder = builder;
    }

    /// <summary>
    /// Builds both delegates for a copy into another tree: constants go through a value duplicator
    /// set up with the destination navigator and reference creator, and references are rewritten
    /// relative to the destination's uniform id.
    /// </summary>
    public DuplicateFormulaVisitor(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IFormulaBuilder<TDstValue> builder)
    {
      ValueDuplicator<TSrcValue,TDstValue> duplicator = new ValueDuplicator<TSrcValue, TDstValue>();
      duplicator.Context.DstIdNavigator = destNavigator;
      duplicator.Context.DstReferenceCreator = destRefCreator;
      DuplicateConstant = delegate(TSrcValue constValue)
                            {
                              return duplicator.DuplicateValue(constValue);
                            };
      DuplicateReference = delegate(IReference reference)
                             {
                               return ReferenceExtensions.DuplicateReference(destRefCreator, destNavigator.UniformId, reference);
                             };
      _builder = builder;
    }

    /// <summary>
    /// The public setters let a caller swap a conversion after construction; the next visited
    /// component uses the new delegate.
    /// </summary>
    public Func<IReference, IReference> DuplicateReference { get; set; }
    public Func<TSrcValue, TDstValue> DuplicateConstant { get; set; }

    public void VisitFormula(int numComponents)
    {
      _builder.Reserve(numComponents);
    }

    public void VisitValue(TSrcValue value)
    {
      _builder.AddConstant(DuplicateConstant(value));
    }

    public void VisitReference(IReference reference)
    {
      _builder.AddReference(DuplicateReference(reference));
    }

    public void VisitFunction(FunctionId functionId, int numArguments)
    {
      _builder.AddFunction(functionId, numArguments);
    }
  }
}
