namespace Sollavo.Runtime.Structure.Forms.Client
{
    using Common;
    using Calculation.Values;
    using Active;
    using Core;
    using Core.Metadata;
    using Core.UniformId;
    using StoredFormset;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Masters;
    using ICanResolveReferences = Sollavo.Runtime.Reference.ICanResolveReferences<Sollavo.Core.Values.Proxy.CalcValue>;

    /// <summary>
    /// A package of forms and so forth.
    /// </summary>
    public interface IFormset : INavigableByUniformId, IHasPersistableFormsetData, IHasVariableSet, IHasMetadata, ICanResolveReferences
    {
        /// <summary>
        ///  Version of this formset; used to mean translatable title.
        /// </summary>
        FormsetId Id { get; set; }

        /// <summary>
        /// Number of forms in the formset.
        /// </summary>
        int FormCount { get; }

        /// <summary>
        /// Forms contained in this formset
        /// </summary>
        IEnumerable<IForm> Forms { get; }

        /// <summary>
        /// Indicates whether or not data in this formset has been modified.  
        /// </summary>
        bool Modified { get; }

        /// <summary> Reset the modified flag. </summary>
        void ClearModified();

        /// <summary>
        /// Gets the first form satisfying the specified predicate.
        /// </summary>
        IForm FindForm(Func<IForm, bool> predicate);

        /// <summary> Find and return an active form with the specified name (guaranteed to be unique in this formset).</summary>
        IForm GetForm(string name);

        /// <summary> Find and return an active form with the specified key (client-facing runtime guid).</summary>
        IForm GetForm(FormKey key);

        /// <summary> Create a new form from the specified name; if a new DisplayName format is available on Data Share,
        /// DisplayName will be recalculated.</summary>
        IForm CreateForm(string name);

        /// <summary>
        /// Adds a form to the formset by name.
        /// </summary>
        IForm AddForm(string name);

        /// <summary>
        /// <see cref="AddForm(string)"/>
        /// </summary>
        IForm AddForm(FormMasterId form);

        /// <summary>
        /// Locate and return a cell.
        /// </summary>
        /// <param name="cellReference">Fully addressed (A1 notation, cell name, etc.) reference to a local cell.</param>
        ICell GetCell(string cellReference);

        /// <summary>
        /// Add a file attachment to persistent formset data.
        /// </summary>
        IAttachment AddAttachment(string name);

        /// <summary>
        /// Return a formset attachment from persistent formset data.
        /// </summary>
        IAttachment GetAttachment(string name);

        /// <summary>
        /// Removes the named attachment from persistent formset data.
        /// </summary>
        void RemoveAttachment(string name);

        IEnumerable<IAttachment> Attachments { get; }

        /// <summary>
        /// Closes the formset; the result tells whether the close went ahead.
        /// </summary>
        bool Close();

        /// <summary>
        /// Recalculated by the structure to update its dependent objects, <see cref="FormsetHost"/>
        /// allowing the <see cref="IViewModel" /> s to which it is attached repsond to data change events.
        /// Applications should not use this method; formsets should (reactively) self-update when the kernel has changed values.
        /// </summary>
        void Update();

        /// <summary>
        /// Returns a nested, scope-based locking object.
        /// </summary>
        IDisposable BatchUpdate();

        /// <summary>
        /// Remove a form from the formset and dispose it.
        /// </summary>
        /// <param name="form">Non-null reference to a form.</param>
        void RemoveForm(IForm form);

        /// <summary>
        /// Emits each form once it has loaded.
        /// </summary>
        IObservable<IForm> FormLoaded { get; }

        /// <summary>
        /// Emits the key of each form removed.
        /// </summary>
        IObservable<FormKey> FormRemoved { get; }

        /// <summary>
        /// Emits the master id of a form that could not be loaded.
        /// </summary>
        IObservable<FormMasterId> FormLoadFailed { get; }

        /// <summary>
        /// Emits the named cells of the keyed form as their values change.
        /// </summary>
        IObservable<ICell> ObserveCellValue(FormKey key, IEnumerable<string> cellNames);

        /// <summary>
        /// Creates an observable whose watched cells are set through StartWatching and
        /// StopWatching.
        /// </summary>
        ICellObservable<ICellBase> CreateCellObservable();

        IObservable<MessageBoxRequest> MessageBoxRequest { get; }

        IObservable<Calculation.Values.GenEventData> GenEvent { get; }

        IObservable<Calculation.Values.ApplicationDataRequest> EnvironmentVariableRequest { get; }

        /// <summary>
        /// Raised after the formset recalculates.
        /// </summary>
        event EventHandler Recalculated;

        /// <summary>
        /// Runs the macro attached to the element with the given id.
        /// </summary>
        void FireMacro(IUniformId targetId);

        /// <summary>
        /// Returns the references a cell depends on; the navigation mode decides how they are
        /// walked.
        /// </summary>
        IEnumerable<Sollavo.Runtime.Reference.IReference> GetCellPrecedents(Calculation.Values.ICellBase cell,
            string navigationMode);

        /// <summary>
        /// Lets the formset read state, such as the selected record, from the view model.
        /// </summary>
        IActiveViewModelInfoProvider ActiveViewModelInfoProvider { get; set; }
    }
}
