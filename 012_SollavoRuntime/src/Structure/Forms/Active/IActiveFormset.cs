namespace Sollavo.Runtime.Structure.Forms.Active
{
    using System;
    using System.Collections.Generic;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Layout;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.UniformId;
    using Sollavo.Core.Values;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Parser;
    using Sollavo.Runtime.Reference;
    using Calculation.Formulas.Static;
    using Calculation.Values;
    using Common;
    using Data;
    using Masters;
    using StoredFormset;

    /// <summary>
    /// A formset as the calculation engine holds it: its forms, names and attachments over the
    /// formset data, with the formulas of each form's static calc form recalculated as values
    /// change. The desktop program's engine makes these through <see cref="IActiveFormsetFactory"/>.
    /// </summary>
    public interface IActiveFormset : IMetadataItemProvider, INavigable<string>, IActiveFormsetElement, IHasVariableSet, ICanResolveReferences<CalcValue>
    {
        string Name { get; }

        /// <summary>
        /// Forms by key; GetItem with the create flag adds an empty form.
        /// </summary>
        IItemProvider<FormKey, IActiveForm> Forms { get; }

        /// <summary>
        /// The formset data the active formset works over; the values entered are kept in it.
        /// </summary>
        IFormsetData Data { get; }

        IItemProvider<Variant, IAttachment> Attachments { get; }

        IReferenceCreator ReferenceCreator { get; }

        IParsingHost ParsingHost { get; }

        IActiveViewModelInfoProvider ActiveViewModelInfoProvider { get; set; }

        bool Modified { get; }

        void ClearModified();

        /// <summary>
        /// Builds the forms, sheets, cells and names from the data, and the formulas from each
        /// form's static calc form; then recalculates.
        /// </summary>
        void InitializeFormsetData(IFormsetData formsetData);

        /// <summary>
        /// Adds a form of the given master, or gives the form that is there already.
        /// </summary>
        IActiveForm AddForm(FormMasterId masterId);

        void Recalculate();

        /// <summary>
        /// Fires after each recalculation.
        /// </summary>
        IObservable<UnusedType> Recalculated { get; }

        IObservable<IActiveForm> FormLoaded { get; }

        IObservable<FormKey> FormRemoved { get; }

        IObservable<FormMasterId> FormLoadFailed { get; }

        IObservable<MessageBoxRequest> MessageBoxRequest { get; }

        IObservable<GenEventData> GenEvent { get; }

        IObservable<ApplicationDataRequest> EnvironmentVariableRequest { get; }

        /// <summary>
        /// Emits a named reference each time the value it points at changes.
        /// </summary>
        IObservable<INamedReference> ObserveNamedReferences(IEnumerable<IUniformId> namedReferenceIds);

        /// <summary>
        /// An observable of the cells whose ids it is told to watch; it emits a cell when its value
        /// changes.
        /// </summary>
        ICellObservable<IActiveCell> CreateCellObservable();

        void FireMacro(IUniformId targetId);

        IEnumerable<IReference> GetCellPrecedents(IUniformId cellId, string navigationMode);

        /// <summary>
        /// A formula not held by any cell, whose references resolve relative to the given id.
        /// </summary>
        IStandAloneFormula CreateStandAloneFormula(IUniformId contextId);

        /// <summary>
        /// The text of a static formula, with references written relative to the context.
        /// </summary>
        string Unparse(INavigableByUniformId context, IStaticFormula formula);

        void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell);
    }
}
