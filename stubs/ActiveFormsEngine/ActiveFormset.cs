// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): an
// in-memory active formset. Cells hold the values of the formset data they are bound to; setting
// a cell recalculates, through the formula language's evaluator, the formula cells that read it.
// No macros, no secondary value slots, no view model services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.Collections;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Formulas;
using Sollavo.Runtime.Formulas.Active;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Unparser;
using IMetadataValue = Sollavo.Core.Metadata.IMetadataValue<Sollavo.Core.Values.Variant>;
using MetadataKey = Sollavo.Core.Metadata.MetadataTypeDescriptor;

namespace ActiveFormsEngine
{
    /// <summary>
    /// The active formset: its forms are built from the formset data and the static calc form of
    /// each form's master. Its own metadata and attachments are the data's.
    /// </summary>
    public class ActiveFormset : NavigableBase<string>, IActiveFormset
    {
        private readonly ActiveFormsetFactory _factory;
        private readonly Subject<UnusedType> _recalculated = new Subject<UnusedType>();
        private readonly Subject<IActiveForm> _formLoaded = new Subject<IActiveForm>();
        private readonly Subject<FormKey> _formRemoved = new Subject<FormKey>();
        private readonly Subject<FormMasterId> _formLoadFailed = new Subject<FormMasterId>();
        private readonly Subject<ActiveMatrixCell> _cellChanged = new Subject<ActiveMatrixCell>();
        private readonly Dictionary<ActiveMatrixCell, HashSet<ActiveMatrixCell>> _dependents = new Dictionary<ActiveMatrixCell, HashSet<ActiveMatrixCell>>();

        internal ActiveFormset(ActiveFormsetFactory factory, string name)
        {
            _factory = factory;
            Name = name;
            Data = new FormsetDataFactory().Create(name);
            ReferenceCreator = new ActiveReferenceCreator(this);
            ParsingHost = new ActiveParsingHost(this, factory.Library);
            Forms = new DictionaryItemProvider<FormKey, IActiveForm>(CreateForm, null, form => _formRemoved.OnNext(form.Id));
        }

        public string Name { get; }

        public override string Id => Name;

        public override INavigableByUniformId ParentNavigator => null;

        protected override UniformIdAxis GetUniformIdAxis() => FormsetUniformIdAxis.Formset;

        public IActiveFormset Formset => this;

        public IFormsetData Data { get; private set; }

        public IItemProvider<FormKey, IActiveForm> Forms { get; }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues => Data.MetadataValues;

        public IItemProvider<Variant, IAttachment> Attachments => Data.Attachments;

        public IReferenceCreator ReferenceCreator { get; }

        public IParsingHost ParsingHost { get; }

        public IReferenceValueResolver<CalcValue> ReferenceResolver => new ActiveValueResolver(this, this, null);

        public IActiveViewModelInfoProvider ActiveViewModelInfoProvider { get; set; }

        public IVariableSet VarSet => throw new NotSupportedException("The engine stand-in keeps no formset variables.");

        public bool Modified => Data.Modified;

        public void ClearModified() => Data.ClearModified();

        internal ActiveFormsetFactory Factory => _factory;

        /// <summary>
        /// Forms in the data become active forms (a form whose master is not found keeps its values
        /// and gets no formulas); then every formula is calculated.
        /// </summary>
        public void InitializeFormsetData(IFormsetData formsetData)
        {
            Data = formsetData;
            foreach (var key in formsetData.Forms.Items.Select(f => f.Id).ToList())
                _formLoaded.OnNext(Forms.GetItem(key, true));
            Recalculate();
        }

        public IActiveForm AddForm(FormMasterId masterId)
        {
            var existing = Forms.Items.FirstOrDefault(f => string.Equals(f.Id.Name, masterId.Name, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
                return existing;
            var calcs = _factory.StaticCalcs.Resolve(masterId);
            if (calcs == null)
            {
                _formLoadFailed.OnNext(masterId);
                return null;
            }
            var data = Data.Forms.GetItem(new FormKey(masterId.Name, 1), true);
            data.MasterId = calcs.Id;
            var form = Forms.GetItem(data.Id, true);
            _formLoaded.OnNext(form);
            Recalculate();
            return form;
        }

        private IActiveForm CreateForm(FormKey key)
        {
            var data = Data.Forms.GetItem(key, true);
            // A form made without a master (a new one, as a copy makes) takes the master of its
            // name, and keeps it in its data.
            var unnamed = string.IsNullOrEmpty(data.MasterId?.Name);
            var master = unnamed ? FormMasterId.Create(0, key.Name) : data.MasterId;
            var calcs = _factory.StaticCalcs.Resolve(master);
            if (calcs == null)
            {
                _formLoadFailed.OnNext(master);
                calcs = new StaticCalcForm(master);
            }
            if (unnamed)
                data.MasterId = calcs.Id;
            return new ActiveForm(this, data, calcs);
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            return segment.Axis.AxisId == FormsetUniformIdAxis.FormInstance.AxisId ? Forms.GetItem(segment.GetValue<FormKey>()) : null;
        }

        #region Recalculation

        /// <summary>
        /// Calculates every formula cell again, each after the cells it reads.
        /// </summary>
        public void Recalculate()
        {
            Calculate(FormulaCells().ToList());
        }

        public IObservable<UnusedType> Recalculated => _recalculated;

        private IEnumerable<ActiveMatrixCell> FormulaCells()
        {
            return Forms.Items.SelectMany(f => f.Sheets.Items).SelectMany(s => s.SpreadsheetCells.Items)
                .Cast<ActiveMatrixCell>().Where(c => c.FormulaSlot.Formula != null || c.CalculatedValue.IsSet);
        }

        /// <summary>
        /// A cell's entry or formula changed: it tells its watchers, and the cells that read it,
        /// directly or through others, are calculated again.
        /// </summary>
        internal void CellChanged(ActiveMatrixCell cell, CalcValue oldValue)
        {
            if (!cell.Value.Equals(oldValue))
                _cellChanged.OnNext(cell);
            var affected = new List<ActiveMatrixCell>();
            var pending = new Queue<ActiveMatrixCell>(new[] { cell });
            while (pending.Count > 0)
            {
                HashSet<ActiveMatrixCell> readers;
                if (!_dependents.TryGetValue(pending.Dequeue(), out readers))
                    continue;
                foreach (var reader in readers.Where(r => !affected.Contains(r)))
                {
                    affected.Add(reader);
                    pending.Enqueue(reader);
                }
            }
            if (cell.FormulaSlot.Formula != null || cell.CalculatedValue.IsSet)
                affected.Add(cell);
            Calculate(affected);
        }

        private void Calculate(IList<ActiveMatrixCell> cells)
        {
            foreach (var cell in cells)
                cell.Dirty = true;
            foreach (var cell in cells)
                Calculate(cell);
            _recalculated.OnNext(default(UnusedType));
        }

        /// <summary>
        /// Calculates a dirty cell, first calculating the dirty cells its formula reads (the
        /// resolver does that as it reads them); a cell read while it is being calculated gives
        /// the invalid-reference error.
        /// </summary>
        internal void Calculate(ActiveMatrixCell cell)
        {
            if (!cell.Dirty || cell.Calculating)
                return;
            cell.Calculating = true;
            try
            {
                foreach (var readers in _dependents.Values)
                    readers.Remove(cell);
                var formula = cell.FormulaSlot.Formula;
                var value = formula == null ? CalcValue.Unset : Evaluate(formula, new ActiveValueResolver(this, cell, cell), cell);
                var oldValue = cell.Value;
                cell.CalculatedValue = value;
                if (!cell.Value.Equals(oldValue))
                    _cellChanged.OnNext(cell);
            }
            finally
            {
                cell.Calculating = false;
                cell.Dirty = false;
            }
        }

        internal void AddDependency(ActiveMatrixCell precedent, ActiveMatrixCell reader)
        {
            HashSet<ActiveMatrixCell> readers;
            if (!_dependents.TryGetValue(precedent, out readers))
                _dependents.Add(precedent, readers = new HashSet<ActiveMatrixCell>());
            readers.Add(reader);
        }

        internal static CalcValue Evaluate(IRuntimeFormula<CalcValue> formula, IReferenceValueResolver<CalcValue> resolver, INavigableByUniformId context)
        {
            try
            {
                return Formula.EvaluateRuntimeFormula(formula, resolver, context);
            }
            catch (InvalidOperationException)
            {
                // A formula that leaves no value (an empty one) gives no value.
                return CalcValue.Empty;
            }
        }

        #endregion

        #region Observing

        public IObservable<IActiveForm> FormLoaded => _formLoaded;

        public IObservable<FormKey> FormRemoved => _formRemoved;

        public IObservable<FormMasterId> FormLoadFailed => _formLoadFailed;

        public IObservable<MessageBoxRequest> MessageBoxRequest => Observable.Never<MessageBoxRequest>();

        public IObservable<GenEventData> GenEvent => Observable.Never<GenEventData>();

        public IObservable<ApplicationDataRequest> EnvironmentVariableRequest => Observable.Never<ApplicationDataRequest>();

        /// <summary>
        /// Emits a watched name when the value of the cell it names changes.
        /// </summary>
        public IObservable<INamedReference> ObserveNamedReferences(IEnumerable<IUniformId> namedReferenceIds)
        {
            var names = namedReferenceIds.Where(id => id != null).Select(id => this.ResolveId(id)).OfType<INamedReference>().ToList();
            return _cellChanged.SelectMany(cell => names.Where(name => ReferencesCell(name, cell)));
        }

        private bool ReferencesCell(INamedReference name, ActiveMatrixCell cell)
        {
            IActiveMatrixCell target;
            return name.IndirectReference != null && new ActiveValueResolver(this, name, null).TryResolveCell(name.IndirectReference, out target) && target == cell;
        }

        public ICellObservable<IActiveCell> CreateCellObservable()
        {
            return new CellObservable(_cellChanged);
        }

        #endregion

        #region Formulas

        public IStandAloneFormula CreateStandAloneFormula(IUniformId contextId)
        {
            return new StandAloneFormula(this);
        }

        public string Unparse(INavigableByUniformId context, IStaticFormula formula)
        {
            return Unparse(context, ActiveFormulaSlot.Convert(this, formula));
        }

        internal string Unparse(INavigableByUniformId context, IRuntimeFormula<CalcValue> formula)
        {
            return formula == null ? string.Empty : new FormulaUnparser<CalcValue>(_factory.Library).Unparse(context, formula);
        }

        public IEnumerable<IReference> GetCellPrecedents(IUniformId cellId, string navigationMode)
        {
            throw new NotSupportedException("The engine stand-in does not navigate precedents.");
        }

        #endregion

        public void FireMacro(IUniformId targetId)
        {
            throw new NotSupportedException("The engine stand-in runs no macros.");
        }

        public void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell)
        {
            throw new NotSupportedException("The engine stand-in takes no debug commands.");
        }
    }
}
