/*
 * Gathers references from a runtime formula by passing a visitor to Accept, which appends to the
 * collection threaded through the walk. CollectReferences supplies a fresh list for each call and
 * returns it to the caller.
 */
namespace Sollavo.Runtime.Calculation.Reference;

using System.Collections.Generic;
using Calculation.Formulas.Active;
using Calculation.Formulas.Static;
using Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Formulas.Active;
using IRuntimeFunction = Sollavo.Runtime.Functions.IRuntimeFunction<Sollavo.Core.Values.Proxy.CalcValue>;
using IRuntimeFormula = Sollavo.Runtime.Formulas.Active.IRuntimeFormula<Sollavo.Core.Values.Proxy.CalcValue>;

/// <summary>
/// Collects every reference in a runtime formula, in visit order, with duplicates kept. All other
/// visits add nothing.
/// </summary>
public class RuntimeFormulaReferenceCollector : IRuntimeFormulaVisitor<ICollection<IReference>, RawValue>
{
    /// <summary>
    /// One shared instance serves every call; it keeps no state of its own, because results live
    /// only in the list passed to Accept.
    /// </summary>
    private static RuntimeFormulaReferenceCollector _visitor = new RuntimeFormulaReferenceCollector();

    public static IList<IReference> CollectReferences(IRuntimeFormula formula)
    {
        var list = new List<IReference>();
        formula.Accept(list, _visitor);
        return list;
    }

    public void VisitFormula(ICollection<IReference> refs, int numComponents) { }

    public void VisitValue(ICollection<IReference> refs, RawValue value) { }

    public void VisitReference(ICollection<IReference> refs, IReference reference) => refs.Add(reference);

    public void VisitFunction(ICollection<IReference> refs, FunctionId functionId, IRuntimeFunction function, int numArguments) { }

    public FlowControl VisitFlowControl(ICollection<IReference> refs, FlowControl flow) => null;

    public FlowControl VisitControl(ICollection<IReference> refs, FlowControl flow) => null;
}
