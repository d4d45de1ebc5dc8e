using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Calculation.Formulas.Static
{
    public enum FlowControlOp
    {
        None = 0,
        If = 1,
        Choose = 2,
    }

    /// <summary>
    /// A jump in a formula: the operation and how many components the true and false branches
    /// span.
    /// </summary>
    public class FlowControl
    {
        public FlowControlOp Op { get; set; }

        public int TrueSpan { get; set; }

        public int FalseSpan { get; set; }
    }

    /// <summary>
    /// A static (stored) formula: its components in order.
    /// </summary>
    public interface IStaticFormula
    {
        void Accept(IStaticFormulaVisitor visitor);
    }

    /// <summary>
    /// Visits the components of a static formula; each visit may answer a jump to take.
    /// </summary>
    public interface IStaticFormulaVisitor
    {
        void VisitFormula(int numComponents);

        FlowControl VisitValue(CalcValue value);

        FlowControl VisitReference(IReference reference);

        FlowControl VisitFunction(FunctionId functionId, int numArguments);

        FlowControl VisitFlowControl(FlowControl flow);
    }

    /// <summary>
    /// Builds a static formula; the runtime's builder plus the jumps.
    /// </summary>
    public interface IFormulaBuilder : IFormulaBuilder<CalcValue>
    {
        void AddFlowControl(FlowControl flow);
    }
}
