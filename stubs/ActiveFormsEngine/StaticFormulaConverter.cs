// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): turns
// the static formulas of the form masters into runtime formulas the formula language evaluates.
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Formulas.Active;
using Sollavo.Runtime.Formulas.Active.Implementation;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace ActiveFormsEngine
{
    /// <summary>
    /// Copies a static formula's values, references and functions, in order, into a runtime
    /// formula; each function is looked up in the function library. References stay as they are:
    /// the resolver reads them in the context of the cell being calculated.
    /// </summary>
    internal class StaticFormulaConverter : IStaticFormulaVisitor
    {
        private readonly IRuntimeFunctionLibrary<CalcValue> _library;
        private readonly RuntimeFormula<CalcValue> _formula = new RuntimeFormula<CalcValue>();

        private StaticFormulaConverter(IRuntimeFunctionLibrary<CalcValue> library)
        {
            _library = library;
        }

        public static IRuntimeFormula<CalcValue> Convert(IStaticFormula formula, IRuntimeFunctionLibrary<CalcValue> library)
        {
            if (formula == null)
                return null;
            var converter = new StaticFormulaConverter(library);
            formula.Accept(converter);
            return converter._formula;
        }

        public void VisitFormula(int numComponents)
        {
        }

        public FlowControl VisitValue(CalcValue value)
        {
            _formula.AddConstant(value);
            return null;
        }

        public FlowControl VisitReference(IReference reference)
        {
            _formula.AddReference(reference);
            return null;
        }

        public FlowControl VisitFunction(FunctionId functionId, int numArguments)
        {
            _formula.AddFunction(functionId, _library.Lookup(functionId, true), numArguments);
            return null;
        }

        public FlowControl VisitFlowControl(FlowControl flow)
        {
            throw new NotSupportedException("The engine stand-in evaluates formulas without flow control jumps.");
        }
    }
}
