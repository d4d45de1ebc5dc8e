/*
 * Copies a static formula into a destination builder as its components are replayed. Values,
 * references and functions go through the inherited duplication. Jumps are added to the builder
 * unchanged. Every visit answers null, so no jump is taken while copying.
 */
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Calculation.Formulas
{
    /// <summary>
    /// The runtime's duplicating visitor over static formulas: each component goes to the
    /// destination builder (constants and references rebuilt for the destination), jumps too.
    /// </summary>
    public class DuplicateFormulaVisitor : Sollavo.Runtime.Formulas.DuplicateFormulaVisitor<CalcValue, CalcValue>, IStaticFormulaVisitor
    {
        /// <summary>
        /// The same builder given to the base, kept at the runtime builder type so that jumps can
        /// be added to it.
        /// </summary>
        private readonly IFormulaBuilder _builder;

        public DuplicateFormulaVisitor(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IFormulaBuilder builder)
            : base(sourceNavigator, destNavigator, destRefCreator, builder)
        {
            _builder = builder;
        }

        FlowControl IStaticFormulaVisitor.VisitValue(CalcValue value)
        {
            VisitValue(value);
            // Null asks for no jump, so the copy moves on to the next component.
            return null;
        }

        FlowControl IStaticFormulaVisitor.VisitReference(IReference reference)
        {
            VisitReference(reference);
            return null;
        }

        FlowControl IStaticFormulaVisitor.VisitFunction(FunctionId functionId, int numArguments)
        {
            VisitFunction(functionId, numArguments);
            return null;
        }

        FlowControl IStaticFormulaVisitor.VisitFlowControl(FlowControl flow)
        {
            // The jump is passed on as it is, with the same operation and spans.
            _builder.AddFlowControl(flow);
            return null;
        }
    }
}
