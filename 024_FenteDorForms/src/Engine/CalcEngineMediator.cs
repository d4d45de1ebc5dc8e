using System;
using System.Collections.Generic;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// The recalculation core of one binder. It holds the binder state and the dirty flag, marks
    /// the entries that use a changed entry invalid (through the static entry links), computes
    /// invalid entries, and runs entry, required, exists-if and load-if calculations on a
    /// CalcEngine with a DataResolver over the binder.
    /// </summary>
    internal sealed class CalcEngineMediator
    {
        private Binder _binder;
        private BinderState _state = BinderState.Normal;
        private bool _isDirty;
        private bool _transferEntryAutoLoadsForms = true;
        private bool _inTransferFunction;
        private ElementReference _activeTransferEntryReference;
        // The calculation now running; a calculation started from inside it gets it as parent.
        private CalculationContext _currentContext;

        internal CalcEngineMediator()
        {
        }

        internal Binder Binder
        {
            get { return _binder; }
            set { _binder = value; }
        }

        internal BinderState State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Set when an entry is invalidated; Binder.Compute runs passes until one leaves it clear.
        /// </summary>
        internal bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        internal bool TransferEntryAutoLoadsForms
        {
            get { return _transferEntryAutoLoadsForms; }
            set { _transferEntryAutoLoadsForms = value; }
        }

        internal bool InTransferFunction
        {
            get { return _inTransferFunction; }
            set { _inTransferFunction = value; }
        }

        internal ElementReference ActiveTransferEntryReference
        {
            get { return _activeTransferEntryReference; }
            set { _activeTransferEntryReference = value; }
        }

        /// <summary>
        /// Marks invalid every loaded entry whose calculation uses this entry, on the forms its
        /// value can carry into. An entry that turns invalid passes this on to its own users.
        /// </summary>
        internal void InvalidateDependentEntries(Entry entry)
        {
            _isDirty = true;
            if (_binder == null)
            {
                return;
            }
            EntryLinkStaticData links = StaticDataManager.GetEntryLinkStaticData();
            foreach (EntryLink link in links.GetEntriesThatUse(entry.StaticData.Reference))
            {
                ElementReference to = link.ToElementReference;
                if (!to.IsEntryElement)
                {
                    continue;
                }
                foreach (Form form in _binder.GetFormCopies(to.ModuleId, to.FormId))
                {
                    if (!Form.CanCarryValue(_binder, entry.OwnerForm.Reference, form.Reference))
                    {
                        continue;
                    }
                    foreach (Entry dependent in form.GetEntryCopies(to.EntryId))
                    {
                        dependent.Uncompute();
                    }
                }
            }
        }

        /// <summary>
        /// Computes every calculated entry of the binder that is not valid. Nothing is computed
        /// while the binder loads or while a computation is already running.
        /// </summary>
        internal void ComputeAllInvalidEntries()
        {
            if (_binder == null || _state != BinderState.Normal)
            {
                return;
            }
            _state = BinderState.Calculating;
            try
            {
                foreach (Form form in _binder.GetExistingForms())
                {
                    foreach (Entry entry in form)
                    {
                        if (entry.IsCalculated && !entry.IsValid)
                        {
                            entry.Compute();
                        }
                    }
                }
            }
            finally
            {
                _state = BinderState.Normal;
            }
        }

        /// <summary>
        /// Runs the entry's calculation and returns the value it leaves on the stack (the entry
        /// type's empty value when it leaves none).
        /// </summary>
        internal CalculationDataValue ComputeCalculationDataValue(Entry entry)
        {
            CalculationDataValue answer = Run(entry.Calc, entry.Reference, CalculationKind.Entry);
            return answer ?? CalculationDataValue.CreateEmptyValue(entry.EntryType);
        }

        /// <summary>
        /// Runs a condition (required, exists-if, load-if) for the given element. An empty
        /// calculation, or one that leaves nothing, is false.
        /// </summary>
        internal bool ComputeBooleanCalc(Calculation calculation, ElementReference reference, CalculationKind kind)
        {
            if (calculation.IsEmpty)
            {
                return false;
            }
            CalculationDataValue answer = Run(calculation, reference, kind);
            return answer != null && ((IConvertible)answer).ToBoolean(null);
        }

        internal bool ComputeUnloadedFormExistsIf(int moduleId, int formId, int formCopy)
        {
            FormStaticData staticData = StaticDataManager.GetFormStaticData(_binder.PackageId, moduleId, formId);
            return staticData != null && ComputeBooleanCalc(new Calculation(staticData.ExistsIfCalc),
                ElementReference.CreateInstance(_binder.PackageId, moduleId, formId, formCopy), CalculationKind.FormExistsIf);
        }

        internal bool ComputeUnloadedFormLoadIf(int moduleId, int formId, int formCopy)
        {
            FormStaticData staticData = StaticDataManager.GetFormStaticData(_binder.PackageId, moduleId, formId);
            return staticData != null && ComputeBooleanCalc(new Calculation(staticData.LoadIfCalc),
                ElementReference.CreateInstance(_binder.PackageId, moduleId, formId, formCopy), CalculationKind.FormLoadIf);
        }

        private CalculationDataValue Run(Calculation calculation, ElementReference reference, CalculationKind kind)
        {
            CalculationContext context = new CalculationContext(reference, kind, _currentContext);
            CalcEngine engine = new CalcEngine();
            BinderState state = _state;
            if (state == BinderState.Normal)
            {
                _state = BinderState.Calculating;
            }
            _currentContext = context;
            try
            {
                engine.Interpret(calculation, new DataResolver(_binder), context);
            }
            finally
            {
                _currentContext = context.ParentContext;
                _state = state;
            }
            return engine.StackSize > 0 ? engine.PopValue() : null;
        }
    }
}
