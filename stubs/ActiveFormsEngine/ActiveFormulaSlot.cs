// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): the
// formula slot of a cell of an in-memory active formset.
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas.Active;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Formulas.Active;
using Sollavo.Runtime.Formulas.Active.Implementation;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace ActiveFormsEngine
{
    /// <summary>
    /// Holds a cell's runtime formula: at first the static cell's formula (converted when first
    /// asked for); a formula built through CreateFormula replaces it when it is finished, and the
    /// cell is calculated again.
    /// </summary>
    internal class ActiveFormulaSlot : IActiveFormulaSlot
    {
        private readonly ActiveFormset _formset;
        private readonly ActiveMatrixCell _cell;
        private IStaticFormula _static;
        private IRuntimeFormula<CalcValue> _formula;

        internal ActiveFormulaSlot(ActiveFormset formset, ActiveMatrixCell cell, IStaticFormula staticFormula)
        {
            _formset = formset;
            _cell = cell;
            _static = staticFormula;
        }

        public IRuntimeFormula<CalcValue> Formula
        {
            get
            {
                if (_static != null)
                {
                    _formula = StaticFormulaConverter.Convert(_static, _formset.Factory.Library);
                    _static = null;
                }
                return _formula;
            }
        }

        public IFormulaBuilder CreateFormula()
        {
            return new Builder(this);
        }

        public void DeleteFormula()
        {
            SetFormula(null);
        }

        private void SetFormula(IRuntimeFormula<CalcValue> formula)
        {
            var oldValue = _cell?.Value;
            _static = null;
            _formula = formula;
            if (_cell != null)
                _formset.CellChanged(_cell, oldValue);
        }

        /// <summary>
        /// Builds a runtime formula from the components the parser (or a formula copier) adds.
        /// </summary>
        private class Builder : IFormulaBuilder
        {
            private readonly ActiveFormulaSlot _slot;
            private readonly RuntimeFormula<CalcValue> _formula = new RuntimeFormula<CalcValue>();

            public Builder(ActiveFormulaSlot slot)
            {
                _slot = slot;
            }

            public void Reserve(int numComponents)
            {
            }

            public void AddConstant(CalcValue value) => _formula.AddConstant(value);

            public void AddReference(IReference reference) => _formula.AddReference(reference);

            public void AddFunction(FunctionId functionId, int numberOfArguments)
                => _formula.AddFunction(functionId, _slot._formset.Factory.Library.Lookup(functionId, true), numberOfArguments);

            public void AddFlowControl(FlowControl flow)
            {
                throw new NotSupportedException("The engine stand-in evaluates formulas without flow control jumps.");
            }

            public void FinishFormula() => _slot.SetFormula(_formula);
        }
    }
}
