// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): the
// formula slot of a cell of an in-memory active formset.
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas;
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
                    _formula = Convert(_formset, _static);
                    _static = null;
                }
                return _formula;
            }
        }

        /// <summary>
        /// A static formula as a runtime one: its components copied in order by the runtime's
        /// duplicating visitor, its references made by the formset's reference creator.
        /// </summary>
        internal static IRuntimeFormula<CalcValue> Convert(ActiveFormset formset, IStaticFormula formula)
        {
            if (formula == null)
                return null;
            var builder = new Builder(formset, null);
            formula.Accept(new DuplicateFormulaVisitor(formset, formset, formset.ReferenceCreator, builder));
            return builder.Formula;
        }

        public IFormulaBuilder CreateFormula()
        {
            return new Builder(_formset, this);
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
        /// Builds a runtime formula from the components the parser (or a formula copier) adds,
        /// each function looked up in the library; a slot's formula is set when it is finished.
        /// </summary>
        private class Builder : IFormulaBuilder
        {
            private readonly ActiveFormset _formset;
            private readonly ActiveFormulaSlot _slot;

            public Builder(ActiveFormset formset, ActiveFormulaSlot slot)
            {
                _formset = formset;
                _slot = slot;
            }

            internal RuntimeFormula<CalcValue> Formula { get; } = new RuntimeFormula<CalcValue>();

            public void Reserve(int numComponents)
            {
            }

            public void AddConstant(CalcValue value) => Formula.AddConstant(value);

            public void AddReference(IReference reference) => Formula.AddReference(reference);

            public void AddFunction(FunctionId functionId, int numberOfArguments)
                => Formula.AddFunction(functionId, _formset.Factory.Library.Lookup(functionId, true), numberOfArguments);

            public void AddFlowControl(FlowControl flow)
            {
                throw new NotSupportedException("The engine stand-in evaluates formulas without flow control jumps.");
            }

            public void FinishFormula() => _slot?.SetFormula(Formula);
        }
    }
}
