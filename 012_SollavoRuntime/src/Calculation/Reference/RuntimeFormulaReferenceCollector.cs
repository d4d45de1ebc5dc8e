namespace Sollavo.Runtime.Calculation.Reference;

using System.Collections.Generic;
using Calculation.Formulas.Active;
using Calculation.Formulas.Static;
using Core.Values;
using FunctionSupport;

/// <summary>
/// Collects every reference in a runtime formula, in visit order, with duplicates kept. All other
/// visits add nothing and return null, so traversal is never redirected.
/// </summary>
public class RuntimeFormulaReferenceCollector : IRuntimeFormulaVisitor<ICollection<IReference>>
{
    /// <summary>
    /// A single shared instance is enough because the visitor keeps no state; results go into the
    /// list passed per call.
    /// </summary>
    private static RuntimeFormulaReferenceCollector _visitor = new RuntimeFormulaReferenceCollector();

    public static IList<IReference> CollectReferences(IRuntimeFormula formula)
    {
        var list = new List<IReference>();
        formula.Accept(list, _visitor);
        return list;
    }

    public void VisitFormula(ICollection<IReference> refs, int numComponents) { }

    public FlowControl VisitValue(ICollection<IReference> refs, RawValue value) => null;

    public FlowControl VisitReference(ICollection<IReference> refs, IReference reference)
    {
        refs.Add(reference);
        return null;
    }

    public FlowControl VisitFunction(ICollection<IReference> refs, FunctionId functionId, IRuntimeFunction function, int numArguments) => null;

    public FlowControl VisitFlowControl(ICollection<IReference> refs, FlowControl flow) => null;

    public FlowControl VisitControl(ICollection<IReference> refs, FlowControl flow) => null;
}
