using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Core.UniformId;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Reference;
using ICanResolveReferences = Sollavo.Runtime.Reference.ICanResolveReferences<Sollavo.Core.Values.Proxy.CalcValue>;
using IReferenceValueResolver = Sollavo.Runtime.Reference.IReferenceValueResolver<Sollavo.Core.Values.Proxy.CalcValue>;

namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{
    /// <summary>
    /// Main entry point to SollavoConcept visible to applications
    /// </summary>
    [DebuggerDisplay("{UniformId}")]
    public class FormsetAdapter : IFormset, INavigableByUniformId, IHasUniformId, IHasPersistableFormsetData, IHasVariableSet, IHasMetadata, ICanResolveReferences, IHasInner<object>
    {
        /// <summary>
        /// Cached Unique Identifier for the FormsetController
        /// </summary>
        private FormsetId _id;
        /// <summary>
        /// Form adapters are cached by FormKey so each form keeps one adapter, and with it its
        /// sheet cache and subscriptions. Entries are removed when a form is removed through RemoveForm.
        /// </summary>
        private readonly Dictionary<FormKey, FormAdapter> _wrappedForms = new Dictionary<FormKey, FormAdapter>();
        private readonly IActiveFormset _inner;

        /// <summary>
        /// Construct Factory Instance used to build Sheet adapters
        /// </summary>
        /// <param name="formset">FormsetController to be wrapped</param>
        public FormsetAdapter(IActiveFormset formset)
        {
            Guid formsetGuid;

            // A leading "Guid:" prefix is stripped before parsing. For example,
            // "Guid:0f8fad5b-d9cb-469f-a165-70867728950e" gives that Guid as the id.
            var alphaName = formset.Name.StartsWith("Guid:") ? formset.Name.Substring(5) : formset.Name;
            // A name that is not a Guid falls back to a fresh FormsetId rather than failing
            // construction.
            _id = Guid.TryParse(alphaName, out formsetGuid) ? new FormsetId(formsetGuid) : new FormsetId();
            _inner = formset;
            // The subscription is not stored or disposed, so it lasts as long as the inner
            // formset's Recalculated observable.
            _inner.Recalculated.Subscribe(OnFormsetRecalculated);
        }

        #region IExtendedFormset Implementation

        /// <summary>
        /// Unique identifier for this formset
        /// </summary>
        public FormsetId Id
        {
            get { return this._id; }
            set { _id = value; }
        }

        /// <summary>
        /// Number of forms in this formset
        /// </summary>
        public int FormCount
        {
            get
            {
                return this.Inner.Forms.Count;
            }
        }

        /// <summary>
        /// Provides an enumeration of all forms in the Formset
        /// May lazily instantiate new form objects
        /// </summary>
        public IEnumerable<IForm> Forms
        {
            get { return Inner.Forms.Items.Select(Wrap); }
        }

        /// <summary>
        /// Metadata on this Formset
        /// </summary>
        public IMetadata Metadata
        {
            get
            {
                return new MetadataAdapter(Inner.MetadataValues);
            }
        }

        /// <summary>
        /// Finds the first form that matches the given rule.
        /// </summary>
        /// <param name="predicate">Rule for finding match</param>
        /// <returns>Matching form or null</returns>
        public IForm FindForm(Func<IForm, bool> predicate)
        {
            return Forms.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Get an IForm from the formset, given its Key.
        /// </summary>
        /// <param name="name">Sheet name</param>
        /// <returns>Will return null if not found.</returns>
        public IForm GetForm(string name)
        {
            // Forms looked up by name always use version 1 of the key, so other versions of a form
            // are not reachable through the name overloads.
            return Wrap(Inner.Forms.GetItem(new FormKey(name, 1)));
        }

        /// <summary>
        /// Get an IForm from the formset, given its Key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Will return null if not found.</returns>
        public IForm GetForm(FormKey key)
        {
            return Wrap(_inner.Forms.GetItem(key));
        }

        /// <summary>
        /// Add a form; Will throw an InvalidOperationExecption if the form already exists
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IForm CreateForm(string name)
        {
            var key = new FormKey(name, 1);

            // Make sure it doesn't already exists
            var form = Inner.Forms.GetItem(key);
            if (form != null)
                throw new InvalidOperationException("Cannot create another form with the same name");

            // The lookup above only reads. Passing true here creates the form, so the throw above
            // guarantees a new form.
            return Wrap(Inner.Forms.GetItem(key, true));
        }

        /// <summary>
        /// Add a form; Will return existing form if it already exists with same name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IForm AddForm(string name)
        {
            // The -1 and nulls build a master id from the name alone. Whether an existing form is
            // returned is up to the inner AddForm.
            var masterId = Masters.FormMasterId.Create(-1, name, null, null);
            var form = _inner.AddForm(masterId);
            return (form == null) ? null : Wrap(form);
        }

        /// <summary>
        /// Add a form if it does not already exist or return existing form
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IForm AddForm(Masters.FormMasterId id)
        {
            var form = _inner.AddForm(id);
            return (form == null) ? null : Wrap(form);
        }

        /// <summary>
        /// Returns a cell given the cell name in the format MatrixNavigationHelper.FormKeyName.SheetName.CellName
        /// </summary>
        /// <param name="cellReference"></param>
        /// <returns></returns>
        public ICell GetCell(string cellReference)
        {
            string formName, sheetName, cellName;
            MatrixReferenceParser.ParseRef(cellReference, out formName, out sheetName, out cellName);
            // Each step dereferences the previous one, so an unknown form or sheet name throws a
            // NullReferenceException here instead of returning null.
            return this.GetForm(formName).GetSheet(sheetName).Cell(cellName);
        }

        /// <summary>
        /// No-op placeholder for compilation
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is modified since last save.
        /// </summary>
        /// <value>
        /// <c>true</c> if modified; otherwise, <c>false</c>.
        /// </value>
        public bool Modified
        {
            get { return _inner.Modified; }
        }

        /// <summary>
        /// Set the formset IsModified to false
        /// </summary>
        public void ClearModified()
        {
            _inner.ClearModified();
        }

        /// <summary>
        /// Observes the changes to value(s) on specified cells 
        /// </summary>
        /// <param name="key">Key to identify the Form</param>
        /// <param name="cellNames">Collection of cell names without formName</param>
        /// <returns>IObservable of CellValue</returns>
        public IObservable<ICell> ObserveCellValue(FormKey key, IEnumerable<string> cellNames)
        {
            // The names are mapped lazily, so ids are resolved only when the inner formset
            // enumerates them.
            var cellReferences = cellNames.Select((n) => _inner.GetFormNamedReferenceId(key, n));
            return _inner.ObserveNamedReferences(cellReferences)
                .Select(NamedReferenceToCell);
        }

        /// <summary>
        /// Create an Observable to push the cell values of the observable cells 
        /// from the current formset
        /// </summary>
        /// <returns>Observable that returns a cell in the form of IEnumerable for a particular named reference</returns>
        public ICellObservable<ICellBase> CreateCellObservable()
        {
            return new CellObservableAdapter(_inner.CreateCellObservable());
        }

        /// <summary>
        /// Observable list of MessageBox action requests that need to be processed
        /// </summary>
        public IObservable<Common.MessageBoxRequest> MessageBoxRequest
        {
            get
            {
                return Inner.MessageBoxRequest;
            }
        }

        /// <summary>
        /// Event to process the occurrence of GEN EVENT in PIP11
        /// </summary>
        public IObservable<GenEventData> GenEvent
        {
            get
            {
                return Inner.GenEvent;
            }
        }

        /// <summary>
        /// Observable list of Environment variable requests that need to be processed
        /// </summary>
        public IObservable<ApplicationDataRequest> EnvironmentVariableRequest
        {
            get
            {
                return Inner.EnvironmentVariableRequest;
            }
        }

        #endregion

        #region Event Handlers

        private ICell NamedReferenceToCell(INamedReference reference)
        {
            IActiveMatrixCell targetCell;
            var target = reference.IndirectReference;

            if (target != null &&
                _inner.TryResolveToCell(reference.IndirectReference, out targetCell))
            {
                // The target is routed through the form and sheet adapter caches, so the observed
                // cell is the same wrapper clients already hold. An unresolvable reference yields
                // a null element in the stream.
                return this.Wrap(targetCell.Parent.Parent).GetSheet(targetCell.Parent.Name).Cell(targetCell.Position);
            }

            return null;
        }

        private void OnFormsetRecalculated(UnusedType unusedValue)
        {
            var formsetChanged = Recalculated;
            if (formsetChanged != null)
            {
                formsetChanged(this, new EventArgs());
            }
        }

        #endregion

        #region IFormset Implementation

        /// <summary>
        /// Notification event invoked after a full recalculation has finished
        /// </summary>
        /// <remarks>This event is currently implemented in a modal blocking manner.  This is slated for cleanup but you should take care to
        /// ensure the handler is not overly heavy as this will block the recalculation finishing until the handler is invoked.</remarks>
        public event EventHandler Recalculated;

        /// <summary>
        /// Initiate a re-calculation.
        /// </summary>
        /// <remarks>
        /// May re-calculate if necessary; Calls NotifyRecalcStarted and NotifyRecalcFinished.
        /// </remarks>
        public void Update()
        {
            // While any batch is open, update requests are dropped. The single recalculation runs
            // when the outermost batch is disposed.
            if (_batchUpdateNesting > 0)
            {
                return;
            }

            _inner.Recalculate();
        }
        int _batchUpdateNesting = 0;
        /// <summary>
        /// Batches nest through a counter. Each returned disposable must be disposed exactly once,
        /// and an extra dispose drives the count negative.
        /// </summary>
        public IDisposable BatchUpdate()
        {
            _batchUpdateNesting++;
            return Disposable.Create(FinishBatchUpdate);
        }

        private void FinishBatchUpdate()
        {
            // The counter is decremented before the check, so an unbalanced dispose throws with
            // the negative level. Disposing an inner batch calls Update, which returns early while
            // an outer batch is still open.
            _batchUpdateNesting--;
            if (_batchUpdateNesting < 0)
            {
                throw new CalcRuntimeException(string.Format("Invalid BatchUpdate Nesting level of {0}", _batchUpdateNesting));
            }
            Update();
        }

        /// <summary>
        /// Forcibly remove the given form and its data
        /// </summary>
        public void RemoveForm(IForm form)
        {
            // The form is deleted from both the active forms and the stored data, so it does not
            // reappear when the data is persisted.
            _inner.Forms.Delete(form.FormKey);
            _inner.Data.Forms.Delete(form.FormKey);
            _wrappedForms.Remove(form.FormKey);
        }

        public IObservable<IForm> FormLoaded
        {
            get
            {
                // Loaded forms are wrapped through the same cache, so subscribers get the adapter
                // also returned by GetForm.
                return _inner.FormLoaded.Select(Wrap);
            }
        }

        public IObservable<FormKey> FormRemoved
        {
            get
            {
                return _inner.FormRemoved;
            }
        }

        public IObservable<FormMasterId> FormLoadFailed
        {
            get
            {
                return _inner.FormLoadFailed;
            }
        }

        public void FireMacro(IUniformId targetId)
        {
            _inner.FireMacro(targetId);
        }

        public IEnumerable<IReference> GetCellPrecedents(ICellBase cell, string navigationMode)
        {
            return _inner.GetCellPrecedents(cell.UniformId, navigationMode);
        }

        public IActiveViewModelInfoProvider ActiveViewModelInfoProvider
        {
            get { return _inner.ActiveViewModelInfoProvider; }
            set { _inner.ActiveViewModelInfoProvider = value; }
        }

        #endregion

        #region IHasVariableSet Implementation

        public IVariableSet VarSet
        {
            get { return _inner.VarSet; }
        }

        #endregion

        object IHasInner<object>.Inner
        {
            get
            {
                return _inner;
            }
        }

        #region IHasPersistableFormsetData Implementation

        public IPersistableFormsetData GetPeristableData()
        {
            return new PersistableFormsetData(_id, this.Inner.Data);
        }

        #endregion

        #region IWrappedFormset Implementation

        #region INavigableChild<INavigableByUniformId, IUniformId> Implementation

        /// <summary>
        /// Unique Identifier for the FormsetController
        /// </summary>
        public IUniformId UniformId
        {
            get { return Inner.UniformId; }
        }

        /// <summary>
        /// Accessor for inner potentially phantom IActiveFormset
        /// </summary>
        public IActiveFormset Inner
        {
            get
            {
                return _inner;
            }
        }

        /// <summary>
        /// There is no INavigableByUniformId Parent for IFormset
        /// </summary>
        public INavigableByUniformId ParentNavigator
        {
            get { return null; }
        }

        /// <summary>
        /// Get a child node of the given domain, or null if it doesn't exist
        /// </summary>
        /// <param name="segment">The segment to use. Segment may contained a moniker for the child.</param>
        /// <returns>The child.  May be null if no child match with the given domain</returns>
        public IHasUniformId GetChild(IUniformIdSegment segment)
        {
            var domain = (FormsetDomainAxes)segment.Axis.AxisId;
            switch (domain)
            {
                case FormsetDomainAxes.Form:
                    IActiveForm form = _inner.GetChild(segment) as IActiveForm;
                    return (form == null) ? null : Wrap(form);
                default:
                    throw new ArgumentOutOfRangeException("segment", "Invalid Axis");
            }
        }

        #endregion

        #region <InternalWrappedFormset> Implementation

        private IForm Wrap(IActiveForm form)
        {
            if (form == null)
            {
                return null;
            }

            FormAdapter result;

            // Keyed on the inner form's Id, so the same inner key maps to the first adapter
            // created for it until the form is removed.
            if (_wrappedForms.TryGetValue(form.Id, out result))
            {
                return result;
            }

            result = new FormAdapter(this, form);

            _wrappedForms[form.Id] = result;

            return result;
        }

        #endregion

        #endregion

        #region ICanResolveReferences Implementation

        public IAttachment AddAttachment(string name)
        {
            // The name is converted to a Variant key. True creates the attachment when it is
            // missing and returns an existing one unchanged.
            return this._inner.Attachments.GetItem((Variant)name, true);
        }

        public IAttachment GetAttachment(string name)
        {
            return this._inner.Attachments.GetItem((Variant)name, false);
        }

        public void RemoveAttachment(string name)
        {
            this._inner.Attachments.Delete((Variant)name);
        }

        public IEnumerable<IAttachment> Attachments
        {
            get { return this._inner.Attachments.Items; }
        }

        public IReferenceValueResolver ReferenceResolver
        {
            get { return _inner.ReferenceResolver; }
        }

        #endregion
    }
}
