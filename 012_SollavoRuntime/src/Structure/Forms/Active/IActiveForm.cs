namespace Sollavo.Runtime.Structure.Forms.Active
{
    using System;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.UniformId;
    using Common;
    using Masters;
    using Static;

    /// <summary>
    /// A form of an active formset: its sheets and its form-level names, with the static calc form
    /// that gives its formulas.
    /// </summary>
    public interface IActiveForm : IMetadataItemProvider, INavigableChild<IActiveFormset, string, FormKey>, IActiveFormsetElement, IHasVariableSet
    {
        FormMasterId MasterId { get; }

        IStaticCalcForm Calcs { get; }

        /// <summary>
        /// Sheets by name; GetItem with the create flag adds an empty sheet.
        /// </summary>
        IItemProvider<string, IActiveSheet> Sheets { get; }

        IItemProvider<string, INamedReference> NamedReferences { get; }

        IObservable<IActiveSheet> SheetCreated { get; }

        /// <summary>
        /// Emits the name of each sheet removed.
        /// </summary>
        IObservable<string> SheetDeleted { get; }

        void InvokeMacro(string macroName);
    }
}
